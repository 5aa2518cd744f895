// Stand-in for the ad network's SDK: it always has an ad loaded and reports it watched to the end,
// unless a test sets it otherwise. No ad is fetched or shown.
using System;

public static class AdNetwork
{
    public static bool m_loaded = true;
    public static bool m_watched = true;
    public static int m_shown;

    public static bool IsLoaded(bool p_skippable)
    {
        return m_loaded;
    }

    public static void Show(bool p_skippable, Action<bool> p_onClosed)
    {
        m_shown++;
        if (p_onClosed != null)
        {
            p_onClosed(m_watched);
        }
    }
}
