using UnityEngine;

/// <summary>
/// Shows a promoted skin.
/// </summary>
public class SkinDisplay : SkinSettingDisplay
{
    public void SetSkin(SkinSetting p_setting)
    {
        SetSetting(p_setting);
    }
}
