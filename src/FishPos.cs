using UnityEngine;

/// <summary>
/// Empty MonoBehaviour; its presence on a GameObject is its only effect, as no members are shown.
/// </summary>
public class FishPos : MonoBehaviour {
	public FishPos() {
	}
}
