using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; its presence on a GameObject is its only effect.
/// </summary>
public class FishPos : MonoBehaviour {
}
