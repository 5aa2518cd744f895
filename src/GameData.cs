using System.Collections.Generic;
using UnityEngine;

public class GameData : ScriptableObject
{
    public List<SkinSetting> m_skins = new List<SkinSetting>();
    public List<MissionData> m_missions = new List<MissionData>();
    /// <summary>Save file texts that are ignored on load.</summary>
    public List<string> m_excludeUserData = new List<string>();
    /// <summary>Skins never asked for by a mission.</summary>
    public List<int> m_excludeSkinId = new List<int>();
    public int m_priceMinigame;
    /// <summary>Seconds between a claimed mission and the next one.</summary>
    public int m_missionDelay;

    public GameObject m_shop;
    public GameObject m_feedbackCapture;
    public GameObject m_blood;
    public GameObject m_feedbackCollect;
    public Sprite m_hookIconNormal;
    public Sprite m_hookIconDouble;
    public Sprite m_hookNormal;
    public Sprite m_hookDouble;
}
