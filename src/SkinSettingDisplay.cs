/*
 * Base display that writes a skin's name into a UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinSettingDisplay : MonoBehaviour
{
    public Text m_name;

    public void SetSetting(SkinSetting p_setting)
    {
        m_name.text = p_setting.m_name;
    }
}
