/*
 * Plays the mission flow from saves built by Save: the info bar, progress by captured fish and the
 * claim, replacing a mission through an ad, rewards, description placeholders and ad rewards.
 * Tests drive it with Host commands, published events and the AdNetwork flags, and read
 * Bloop.Game.User and the scene's panels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
    /// <summary>
    /// Save("catch1", 8, 0) yields one current mission catch1 at progression 8 after 0 games with
    /// skin 1 owned; p_skins is pasted in raw, so "1,126" lists two skins.
    /// </summary>
    static string Save(string p_mission, int p_progression, int p_games, string p_skins = "1")
    {
        return "{\"m_skins\":[" + p_skins + "],\"m_missionCount\":1,\"m_missions\":[{\"m_missionData\":\"" + p_mission + "\",\"m_progression\":" + p_progression + ",\"m_gameCount\":" + p_games + "}]}";
    }

    [Fact]
    public void InfoBarSlidesInWithTheMissionFadesOutAndTellsItsSuccess()
    {
        World.Start(Save("catch1", 0, 0));
        World.RemoveHunters();
        InfoBar bar = Object.FindObjectOfType<InfoBar>();
        // At one second the bar is fully shown at y 0 with the mission's title and text; by five
        // it has faded and slid up to about 120.
        World.Run(1);
        Assert.True(bar.m_rootMission.activeSelf);
        Assert.Equal("Mission 1", bar.m_missionDisplay.m_title.text);
        Assert.Equal("Catch 10 fish", bar.m_missionDisplay.m_text.text);
        Assert.InRange(bar.m_canvasGroup.alpha, 0.95f, 1f);
        Assert.InRange(bar.GetComponent<RectTransform>().anchoredPosition.y, 0f, 1f);
        World.Run(4);
        Assert.InRange(bar.m_canvasGroup.alpha, 0f, 0.05f);
        Assert.InRange(bar.GetComponent<RectTransform>().anchoredPosition.y, 120f, 128f);

        // The goal of catch1 is 10, so 9 plus one captured fish completes it and the bar shows the
        // success message.
        Bloop.Game.User.MissionCurrent.m_progression = 9;
        World.FreeFishAt(1);
        World.Run(0);
        Assert.True(bar.m_rootMessage.activeSelf);
        Assert.Equal("Mission complete!", bar.m_text.text);
        Assert.True(bar.m_success.activeSelf);
    }

    [Fact]
    public void MissionAdvancesByCapturesAndClaimPaysOnceThenWaits()
    {
        string dir = World.Start(Save("catch1", 8, 0));
        MissionController panel = Object.FindObjectOfType<MissionController>();
        // From 8, one capture makes 9 with no claim button and a second makes 10, showing claim
        // but not replace.
        World.FreeFishAt(1);
        World.Run(0);
        Assert.False(panel.m_buttonClaim.activeInHierarchy);
        World.FreeFishAt(1);
        World.Run(0);
        Assert.True(panel.m_buttonClaim.activeInHierarchy);
        Assert.False(panel.m_buttonReplace.activeInHierarchy);

        // The second claim pays nothing more: currency stays at the first mission's 500, and the
        // next mission waits about a minute.
        Host.Command("claim");
        Host.Command("claim");
        World.Run(2.5f);
        Assert.Equal(500, Bloop.Game.User.m_currency);
        Assert.Equal("+500", panel.GetComponent<RewardDisplay>().m_reward.text);
        Assert.True(panel.m_rootNew.activeInHierarchy && panel.m_next.activeInHierarchy);
        Assert.False(panel.m_rootCurrent.activeInHierarchy);
        Assert.True(Object.FindObjectOfType<PauseDisplay>().m_missionNext.activeSelf);
        Assert.InRange(MissionSystem.RemainingTime, 55f, 60f);

        // Restarting during the wait gives no current mission; once the wait is cleared and the
        // pause saves it, the next start gives Mission 2.
        Host.Start(dir);
        Assert.Null(Bloop.Game.User.MissionCurrent);
        Bloop.Game.User.m_nextMissionTime = 0;
        Host.Command("pause");
        Host.Start(dir);
        Assert.Equal("Mission 2", Bloop.Game.User.MissionCurrent.Title);
        Assert.True(Object.FindObjectOfType<PauseDisplay>().m_missionCurrent.activeSelf);
    }

    [Fact]
    public void ReplaceIsOfferedForAnUnfinishedMissionPlayedTwiceWithAnAdReady()
    {
        // Replace stays hidden after one game, for a finished mission and with no ad loaded; it
        // shows only for an unfinished mission after two games with an ad ready.
        World.Start(Save("catch1", 0, 1));
        Assert.False(Object.FindObjectOfType<MissionController>().m_buttonReplace.activeSelf);
        World.Start(Save("catch1", 10, 2));
        Assert.False(Object.FindObjectOfType<MissionController>().m_buttonReplace.activeSelf);
        string dir = World.Start(Save("catch1", 0, 2));
        AdNetwork.m_loaded = false;
        Host.Start(dir);
        Assert.False(Object.FindObjectOfType<MissionController>().m_buttonReplace.activeSelf);

        World.Start(Save("catch1", 0, 2));
        Assert.True(Object.FindObjectOfType<MissionController>().m_buttonReplace.activeSelf);
        // An unwatched ad leaves the mission as it is; a watched one swaps its data, keeps its
        // number and counts one ad.
        AdNetwork.m_watched = false;
        Host.Command("replace");
        Assert.Equal("catch1", Bloop.Game.User.MissionCurrent.m_missionData);
        AdNetwork.m_watched = true;
        Host.Command("replace");
        Assert.NotEqual("catch1", Bloop.Game.User.MissionCurrent.m_missionData);
        Assert.Equal("Mission 1", Bloop.Game.User.MissionCurrent.Title);
        Assert.Equal(1, Bloop.Game.User.m_adWatchCount);
        Assert.Equal(Bloop.Game.User.MissionCurrent.Title, Object.FindObjectOfType<MissionController>().m_missionDisplay.m_title.text);

        // Owning skin 126 replaces the mission without showing an ad.
        World.Start(Save("catch1", 0, 2, "1,126"));
        int shown = AdNetwork.m_shown;
        Host.Command("replace");
        Assert.NotEqual("catch1", Bloop.Game.User.MissionCurrent.m_missionData);
        Assert.Equal(shown, AdNetwork.m_shown);
    }

    [Fact]
    public void RewardsFollowDifficultyThe500FirstMissionAndSkin33()
    {
        World.Start(Save("catch2", 0, 0, "1"));
        // Difficulties 1, 2 and 3 pay 150, 300 and 500, and 0 pays 150; the first mission pays 500
        // whatever its data, the same mission pays 300 as the second, and owning skin 33 doubles
        // that to 600.
        Assert.Equal(new[] { 150, 300, 500, 150 }, new[] { 1, 2, 3, 0 }.Select(d => new MissionData { m_difficulty = d }.Reward));
        Mission mission = Bloop.Game.User.MissionCurrent;
        Assert.Equal(500, mission.Reward);
        Bloop.Game.User.m_missionCount = 2;
        Assert.Equal(300, mission.Reward);
        Bloop.Game.User.m_skins.Add(33);
        Assert.Equal(600, mission.Reward);
    }

    [Fact]
    public void DescriptionFillsGoalTimerAndSkin()
    {
        World.Start();
        // m_conditionSkin true makes the mission pick a skin outside the excluded list; once skin
        // 3 is set, [X], [Z] and [T] become 4, Pearl and 30.
        Mission mission = new Mission(new MissionData { m_text = "[X] [Z] in [T] s", m_goalValue = 4, m_timer = 30, m_conditionSkin = true });
        Assert.DoesNotContain(mission.m_conditionSkin, Bloop.Game.Data.m_excludeSkinId);
        mission.m_conditionSkin = 3;
        Assert.Equal("4 Pearl in 30 s", mission.Description);
    }

    [Fact]
    public void WatchedAdsPayTheRewardAgainAndGiveAMissionNow()
    {
        // Claiming pays 500, a double-reward ad pays the same again, and a new-mission ad gives
        // Mission 4 at once and clears the wait.
        World.Start(Save("catch3", 50, 0));
        Bloop.Game.User.m_missionCount = 3;
        Host.Command("claim");
        Assert.Equal(500, Bloop.Game.User.m_currency);
        NotificationSystem.Publish(new WatchAdEvent(AdType.DoubleReward));
        Assert.Equal(1000, Bloop.Game.User.m_currency);

        Assert.True(MissionSystem.RemainingTime > 0);
        NotificationSystem.Publish(new WatchAdEvent(AdType.NewMission));
        Assert.Equal("Mission 4", Bloop.Game.User.MissionCurrent.Title);
        Assert.Equal(0f, MissionSystem.RemainingTime);
        Assert.True(Object.FindObjectOfType<MissionController>().m_rootCurrent.activeSelf);
    }
}
