using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The user's save. A new user owns and has selected the default skin, id 1.
/// </summary>
[Serializable]
public class UserData
{
    public static string Path { get { return System.IO.Path.Combine(Application.persistentDataPath, "user.dat"); } }

    public List<int> m_skins = new List<int> { 1 };
    public List<int> m_animationSkinUnlocked = new List<int>();
    public int m_newSkin;
    public int m_skinSelected = 1;
    public int m_currency;
    public int m_bestScore;
    public int m_purchaseCount;
    public int m_adWatchCount;
    public int m_shareCount;
    public int m_forcedAd;
    public int m_gameCounter;
    public int m_missionCount;
    public int m_minigameCount;
    public int m_minigameFailCount;
    public float m_playTime;
    /// <summary>Missions waiting, the current one first.</summary>
    public List<Mission> m_missions = new List<Mission>();
    /// <summary>UTC ticks from which the next mission may be given.</summary>
    public long m_nextMissionTime;

    public Mission MissionCurrent { get { return m_missions.Count > 0 ? m_missions[0] : null; } }
}
