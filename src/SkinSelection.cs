/*
 * Select stores the skin given to SetSetting as the user's choice and then publishes the change.
 * SetSetting must be called first.
 */
using UnityEngine;

/// <summary>
/// The new-skin popup's select button.
/// </summary>
public class SkinSelection : MonoBehaviour
{
    private SkinSetting _setting;

    public void SetSetting(SkinSetting p_setting)
    {
        _setting = p_setting;
    }

    public void Select()
    {
        Bloop.Game.User.m_skinSelected = _setting.m_id;
        NotificationSystem.Publish(new SkinSelectionEvent());
    }
}
