using UnityEngine;

/// <summary>
/// The shop popup; the screen itself is outside these scripts.
/// </summary>
public class Shop : MonoBehaviour
{
    public bool m_focusOnPack;
    public bool m_displayGift;
    public int m_startIndex;
}
