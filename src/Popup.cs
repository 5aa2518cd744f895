/*
 * Counts open popups and instantiates or destroys them, optionally starting or stopping the blur.
 * Each Display needs exactly one matching ClosePopup, or count drifts.
 */
using UnityEngine;

public static class Popup
{
    /// <summary>Popups open.</summary>
    public static int count;

    public static GameObject Display(GameObject p_prefab, bool p_blur)
    {
        count++;
        if (p_blur)
        {
            BlurSystem.BlurScreen(BlurMode.Normal);
        }
        return Object.Instantiate(p_prefab);
    }

    /// <summary>p_stopBlur also clears the blur behind the popup.</summary>
    public static void ClosePopup(Transform p_popup, bool p_stopBlur)
    {
        count--;
        if (p_stopBlur)
        {
            BlurSystem.BlurStop();
        }
        Object.Destroy(p_popup.gameObject);
    }
}
