/*
 * Checks the user save across restarts made with Host.Start: old field names loading into new
 * ones, a pause save that holds no field names in plain text, an empty save, game-over counting
 * with forced ads, and purchases.
 */
using System.IO;
using Xunit;

public class SaveTests
{
    [Fact]
    public void OldSaveLoadsUnderNewNamesAndPauseSavesEncrypted()
    {
        // Old names such as m_fishes, m_fishSelected and m_fishingCount load into m_skins,
        // m_skinSelected and m_minigameCount, and the mission's m_conditionFish loads into
        // m_conditionSkin.
        string dir = World.Start("{\"m_fishes\":[1,2],\"m_fishSelected\":2,\"m_newFish\":2,\"m_fishingCount\":4,\"m_fishingFailCount\":1,\"m_currency\":700,"
            + "\"m_missionCount\":1,\"m_missions\":[{\"m_missionData\":\"skin1\",\"m_conditionFish\":3,\"m_progression\":3}]}");
        UserData user = Bloop.Game.User;
        Assert.Equal(new[] { 1, 2 }, user.m_skins);
        Assert.Equal(2, user.m_skinSelected);
        Assert.Equal(2, user.m_newSkin);
        Assert.Equal(4, user.m_minigameCount);
        Assert.Equal(1, user.m_minigameFailCount);
        Assert.Equal(3, user.MissionCurrent.m_conditionSkin);
        Assert.True(user.MissionCurrent.Success);
        Assert.Equal("Catch 3 Pearl fish", user.MissionCurrent.Description);

        user.m_currency = 900;
        // Pausing writes the save; the file lacks the text m_currency, yet reloading reads back
        // 900.
        Host.Command("pause");
        string saved = File.ReadAllText(UserData.Path);
        Assert.DoesNotContain("m_currency", saved);
        Host.Start(dir);
        Assert.Equal(900, Bloop.Game.User.m_currency);
        Assert.Equal(2, Bloop.Game.User.m_skinSelected);
    }

    [Fact]
    public void ExcludedSaveLeavesDefaults()
    {
        string dir = World.Start();
        // An empty save file leaves the defaults: skin 1 and Mission 1.
        File.WriteAllText(UserData.Path, "");
        Host.Start(dir);
        Assert.Equal(new[] { 1 }, Bloop.Game.User.m_skins);
        Assert.Equal("Mission 1", Bloop.Game.User.MissionCurrent.Title);
    }

    [Fact]
    public void GameOverIsCountedAndForcesAnAdFromTheFifthGameUnlessPaid()
    {
        string dir = World.Start("{\"m_forcedAd\":3,\"m_bestScore\":0}");
        // After restart, one second of play with one captured fish counts as 1 game, best score 1
        // and about 1 s played. The first game over shows no ad and the next one does, while a
        // paying user with m_forcedAd 9 gets none.
        World.Run(1);
        World.FreeFishAt(1);
        World.Run(0);
        int shown = AdNetwork.m_shown;
        World.EndGame();
        Assert.Equal(shown, AdNetwork.m_shown);
        Host.Start(dir);
        UserData user = Bloop.Game.User;
        Assert.Equal(1, user.m_gameCounter);
        Assert.Equal(1, user.m_bestScore);
        Assert.InRange(user.m_playTime, 1f, 1.2f);

        World.EndGame();
        Assert.Equal(shown + 1, AdNetwork.m_shown);
        Assert.Equal(1, Bloop.Game.User.m_bestScore);

        World.Start();
        Bloop.Game.User.m_forcedAd = 9;
        Bloop.Game.User.m_purchaseCount = 1;
        World.EndGame();
        Assert.Equal(shown + 1, AdNetwork.m_shown);
    }

    [Fact]
    public void PurchaseAddsTheSkinOnceAndReloadsTheGame()
    {
        string dir = World.Start();
        GameController first = UnityEngine.Object.FindObjectOfType<GameController>();
        // The first purchase of skin 34 reloads the game and destroys its controller; buying it
        // again changes nothing and does not reload.
        NotificationSystem.Publish(new PurchaseEvent("34"));
        World.Run(0);
        Assert.True(first == null);
        GameController second = UnityEngine.Object.FindObjectOfType<GameController>();
        NotificationSystem.Publish(new PurchaseEvent("34"));
        World.Run(0);
        Assert.False(second == null);
        Assert.Equal(new[] { 1, 34 }, Bloop.Game.User.m_skins);
        Assert.Equal(1, Bloop.Game.User.m_purchaseCount);

        // After restart the share is counted and skin 34 is listed in m_animationSkinUnlocked.
        NotificationSystem.Publish(new ShareScoreEvent());
        Host.Start(dir);
        Assert.Equal(1, Bloop.Game.User.m_shareCount);
        Assert.Equal(new[] { 34 }, Bloop.Game.User.m_animationSkinUnlocked);
    }
}
