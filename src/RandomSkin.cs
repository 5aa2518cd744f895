using System.Collections.Generic;

public static class RandomSkin
{
    /// <summary>
    /// A random skin of the data, never an excluded id: only MiniGame ones when p_minigameOnly, and
    /// only ones not owned when p_newOnly, unless every one is owned.
    /// </summary>
    public static SkinSetting GetRandom(bool p_newOnly, bool p_minigameOnly, List<int> p_exclude)
    {
        List<SkinSetting> skins = Bloop.Game.Data.m_skins.FindAll(s => (!p_minigameOnly || s.m_availability == Availability.MiniGame) && (p_exclude == null || !p_exclude.Contains(s.m_id)));
        List<SkinSetting> notOwned = skins.FindAll(s => !Bloop.Game.User.m_skins.Contains(s.m_id));
        if (p_newOnly && notOwned.Count > 0)
        {
            skins = notOwned;
        }
        return skins[UnityEngine.Random.Range(0, skins.Count)];
    }
}
