/*
 * Opens the minigame from a given save and plays it with Host commands, checking the entry fee,
 * catching a new skin, the retry panel after a duplicate, and how many slots are offered. Open
 * restarts the world, so each call is a fresh run; Catch forces a chosen skin under the hook
 * before diving.
 */
using UnityEngine;
using Xunit;

public class MinigameTests
{
    static MinigameSystem Open(string p_save)
    {
        World.Start(p_save);
        Host.Command("scene SceneMinigame");
        return Object.FindObjectOfType<MinigameSystem>();
    }

    /// <summary>Waits out the display delay, puts a skin under the hook and dives.</summary>
    static void Catch(MinigameSystem p_minigame, int p_skinId)
    {
        World.Run(1.1f);
        MinigameSkin slot = p_minigame.m_skins[0];
        // Putting the first slot on the hook's first snap point makes the dive catch that skin
        // wherever the slots were placed.
        slot.SetSetting(Bloop.Game.Data.m_skins.Find(s => s.m_id == p_skinId));
        slot.m_transform.position = p_minigame.m_hookSnap[0].position;
        Host.Command("dive");
        World.Run(1);
    }

    [Fact]
    public void PaidPlayCatchesANewSkinThatCanBeSelected()
    {
        // Entry costs 300 here: 350 leaves 50 and shows the hook.
        MinigameSystem minigame = Open("{\"m_currency\":350,\"m_skins\":[1,2,3]}");
        Assert.Equal(50, Bloop.Game.User.m_currency);
        Assert.True(minigame.m_hook.gameObject.activeSelf);
        int popups = Popup.count;
        // With every slot moved far away the dive misses, and a miss adds no popup.
        minigame.m_skins.ForEach(s => s.m_transform.position = new Vector3(0, 100));
        World.Run(1.1f);
        Host.Command("dive");
        World.Run(3);
        Assert.Equal(popups, Popup.count);
        float x = minigame.m_hook.position.x;
        Catch(minigame, 4);
        Assert.NotEqual(x, minigame.m_hook.position.x);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Bloop.Game.User.m_skins);
        Assert.Equal(4, Bloop.Game.User.m_newSkin);
        Assert.Equal("Reef", Object.FindObjectOfType<SkinSelection>().GetComponent<SkinSettingDisplay>().m_name.text);

        // The selected skin carries into the game scene, where every fish of the flock uses skin
        // 4.
        Host.Command("select");
        Host.Command("scene SceneGame");
        Assert.Equal(4, GameController.Skin.m_id);
        Assert.All(World.Player.m_boids, b => Assert.Equal(4, b.setting.m_id));
    }

    [Fact]
    public void DuplicateOpensTheRetryPanelPaidByCurrencyOrAd()
    {
        // 600 less the 300 entry leaves 300, enough for one paid retry, which ends at 0 with the
        // panel closed and the hook back at y 0.
        MinigameSystem minigame = Open("{\"m_currency\":600,\"m_skins\":[1,2,3]}");
        Catch(minigame, 2);
        Assert.True(minigame.m_retry.activeSelf && minigame.m_retryButtons.activeSelf);
        Assert.False(minigame.m_retryFree.activeSelf);
        Assert.Equal(1, Bloop.Game.User.m_minigameFailCount);
        Host.Command("retry-pay");
        Assert.Equal(0, Bloop.Game.User.m_currency);
        Assert.False(minigame.m_retry.activeSelf);
        Assert.Equal(0f, minigame.m_hook.position.y);

        // With 300 only the entry is paid, so paying for a retry opens the shop instead; an ad
        // retry then closes the panel and counts one ad.
        minigame = Open("{\"m_currency\":300,\"m_skins\":[1,2,3]}");
        Catch(minigame, 2);
        Host.Command("retry-pay");
        Assert.NotNull(Object.FindObjectOfType<Shop>());
        Assert.True(minigame.m_retry.activeSelf);
        Host.Command("retry-ad");
        Assert.False(minigame.m_retry.activeSelf);
        Assert.Equal(1, Bloop.Game.User.m_adWatchCount);

        minigame = Open("{\"m_currency\":300,\"m_skins\":[1,2,3]}");
        int popups = Popup.count;
        Catch(minigame, 2);
        // Left alone, the panel closes by itself within 9 s with one popup, and the duplicate adds
        // no skin.
        World.Run(9);
        Assert.False(minigame.m_retry.activeSelf);
        Assert.Equal(popups + 1, Popup.count);
        Assert.Equal("Coral", Object.FindObjectOfType<SkinSelection>().GetComponent<SkinSettingDisplay>().m_name.text);
        Assert.Equal(new[] { 1, 2, 3 }, Bloop.Game.User.m_skins);
    }

    [Fact]
    public void RetryIsFreeWithSkin34()
    {
        MinigameSystem minigame = Open("{\"m_currency\":300,\"m_skins\":[1,2,34]}");
        Catch(minigame, 2);
        // Owning skin 34 swaps the paid retry buttons for a free one, and the free retry uses the
        // double hook sprite.
        Assert.True(minigame.m_retryFree.activeSelf);
        Assert.False(minigame.m_retryButtons.activeSelf);
        Host.Command("retry-free");
        Assert.False(minigame.m_retry.activeSelf);
        Assert.Equal("HookDouble", minigame.m_hookSpriteRenderer.sprite.name);
    }

    [Fact]
    public void SlotsAreEmptiedOrForcedNewByTheSkinsOwned()
    {
        // 299 is short of the entry fee: a single slot, a hidden hook and nothing charged.
        MinigameSystem minigame = Open("{\"m_currency\":299}");
        Assert.Single(minigame.m_skins);
        Assert.False(minigame.m_hook.gameObject.activeSelf);
        Assert.Equal(299, Bloop.Game.User.m_currency);

        minigame = Open("{\"m_skins\":[1,2]}");
        // Slots are named from Slot2, and the first and third hold skins not yet owned; owning
        // skin 126 as well raises the count from 3 to 4.
        Assert.Equal(new[] { "Slot2", "Slot3", "Slot4" }, minigame.m_skins.ConvertAll(s => s.gameObject.name));
        Assert.DoesNotContain(minigame.m_skins[0].m_setting.m_id, Bloop.Game.User.m_skins);
        Assert.DoesNotContain(minigame.m_skins[2].m_setting.m_id, Bloop.Game.User.m_skins);
        Assert.Equal(3, Open("{\"m_skins\":[1,2,3,4,5,6,7,33,34,91]}").m_skins.Count);
        Assert.Equal(4, Open("{\"m_skins\":[1,2,3,4,5,6,7,33,34,91,126]}").m_skins.Count);
    }
}
