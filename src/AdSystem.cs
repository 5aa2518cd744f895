/// <summary>
/// Rewarded and skippable videos through the ad network.
/// </summary>
public static class AdSystem
{
    public static bool IsReadyAdVideo()
    {
        return AdNetwork.IsLoaded(false);
    }

    /// <summary>Publishes a VideoAdCompleteEvent for p_sender when the network reports back.</summary>
    public static void DisplayAdVideo(object p_sender)
    {
        AdNetwork.Show(false, watched => NotificationSystem.Publish(new VideoAdCompleteEvent(p_sender, watched)));
    }

    public static bool IsReadySkippableVideo()
    {
        return AdNetwork.IsLoaded(true);
    }

    public static void DisplayAdSkippableVideo()
    {
        AdNetwork.Show(true, null);
    }
}
