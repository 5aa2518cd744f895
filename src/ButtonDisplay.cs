using UnityEngine;

/// <summary>
/// A button that can be pressed only while enabled.
/// </summary>
public class ButtonDisplay : MonoBehaviour
{
    public void SetEnable(bool p_enable)
    {
        enabled = p_enable;
    }
}
