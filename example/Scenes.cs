/*
 * Builds the two scenes in code. BuildGame makes the camera following FishPos, the background, the
 * info bar, the GameController with its free and hunter flocks, the player flock, steering, the
 * pause panel and the mission panel. BuildMinigame makes the hook, five skin slots, the retry
 * panel and a new-skin popup prefab. Host registers both builders with SceneManager under their
 * scene names. Shared helpers create text fields and the mission display that three panels reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as Unity's scene files would hold them: objects, components and inspector values.
/// Each is built inactive and then activated, so its scripts wake with their values set.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A named child holding a Text component.
    /// </summary>
    static Text Text(string p_name, GameObject p_parent)
    {
        return Host.Add<Text>(p_name, p_parent);
    }

    /// <summary>
    /// Adds a MissionDataDisplay to p_object with five icon images and title and description texts
    /// as children. The info bar, the reward popup and the mission panel each get one.
    /// </summary>
    static MissionDataDisplay MissionDisplay(GameObject p_object)
    {
        MissionDataDisplay display = p_object.AddComponent<MissionDataDisplay>();
        display.m_iconImageMascot = Host.Add<Image>("IconCatch", p_object);
        display.m_iconImageFish = Host.Add<Image>("IconSkin", p_object);
        display.m_iconImageSummon = Host.Add<Image>("IconSummon", p_object);
        display.m_iconImageTap = Host.Add<Image>("IconTap", p_object);
        display.m_iconImageFever = Host.Add<Image>("IconFever", p_object);
        display.m_text = Text("Description", p_object);
        display.m_title = Text("Title", p_object);
        return display;
    }

    public static void BuildGame()
    {
        GameObject root = new GameObject("SceneGame");
        // The root stays inactive until every field below is assigned.
        root.SetActive(false);

        // Empty marker that GameController moves to the player's flock centre each frame. The
        // camera follows it and the hunters chase it.
        GameObject fishPos = Host.Child("FishPos", root);
        fishPos.AddComponent<FishPos>();

        GameObject camera = Host.Child("Main Camera", root);
        // The camera starts 10 units behind the z = 0 plane the fish are placed on, with m_ignoreZ
        // set to true.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        FollowTarget follow = camera.AddComponent<FollowTarget>();
        follow.m_target = fishPos.transform;
        follow.m_ignoreZ = true;

        BloodAnimation blood = Host.Add<BloodAnimation>("Blood", root);
        blood.m_animator = blood.gameObject.AddComponent<Animator>();

        GradientBackground background = Host.Add<GradientBackground>("Background", root);
        background.m_material = new Material { name = "Background" };
        background.m_gradient = new Gradient();
        // The first and last keys share one dark blue and the middle key is lighter, so the colour
        // at 0 and at 1 is the same.
        background.m_gradient.colorKeys = new[]
        {
            new GradientColorKey(new Color(0.05f, 0.2f, 0.45f), 0f),
            new GradientColorKey(new Color(0.1f, 0.6f, 0.7f), 0.5f),
            new GradientColorKey(new Color(0.05f, 0.2f, 0.45f), 1f)
        };
        // Colours for shark mode, which GameController treats as on while its timer is above zero.
        background.m_sharkModeTop = new Color(0.6f, 0.1f, 0.1f);
        background.m_sharkModeBot = new Color(0.2f, 0f, 0f);

        Host.Add<LoopPosition>("LoopPosition", root);

        // Built with a RectTransform so State can read its anchored y, and starts fully
        // transparent.
        GameObject infoObject = Host.Child("InfoBar", root, true);
        InfoBar info = infoObject.AddComponent<InfoBar>();
        info.m_canvasGroup = infoObject.AddComponent<CanvasGroup>();
        info.m_canvasGroup.alpha = 0f;
        info.m_animator = infoObject.AddComponent<Animator>();
        info.m_rootMessage = Host.Child("Message", infoObject);
        info.m_text = Text("Text", info.m_rootMessage);
        info.m_success = Host.Child("Success", info.m_rootMessage);
        info.m_fail = Host.Child("Fail", info.m_rootMessage);
        // Separate roots for a plain message and for a mission, so only one of them needs to be
        // active.
        info.m_rootMission = Host.Child("Mission", infoObject);
        info.m_missionDisplay = MissionDisplay(info.m_rootMission);

        GameController controller = Host.Add<GameController>("GameController", root);
        controller.m_fishPos = fishPos.GetComponent<FishPos>();
        // Filled below before activation, because GameController.Start generates every flock in
        // this list.
        controller.m_flocks = new List<BoidController>();

        BoidController player = Host.Add<BoidController>("PlayerFlock", root);
        // Only player boids use the centre, velocity, separation and direction coefficients in
        // BoidFlocking.Update, weighted here 2, 1, 4 and 3.
        player.m_isPlayer = true;
        player.m_defaultBoidSetting = Bloop.Game.Data.m_skins[0];
        player.m_defaultFlockSize = 12;
        player.coefCenter = 2f;
        player.coefVelocity = 1f;
        player.coefSeparation = 4f;
        player.coefDirection = 3f;
        player.threasholdSeparation = 1.5f;
        player.m_maxVelocity = 12f;
        player.randomizeCircleRadius = 2f;

        // Free fish of each skin, and a hunting flock that chases the player's.
        foreach (SkinSetting skin in Bloop.Game.Data.m_skins.FindAll(s => s.m_id < 10))
        {
            // Three slow fish per skin with an id below 10. These flocks are not the player's and
            // have no target, so their fish count as capturable.
            BoidController flock = Host.Add<BoidController>("Free" + skin.m_name, root);
            flock.m_defaultBoidSetting = skin;
            flock.m_defaultFlockSize = 3;
            flock.m_maxVelocity = 2f;
            controller.m_flocks.Add(flock);
        }
        BoidController hunters = Host.Add<BoidController>("Hunters", root);
        // The hunter skin exists only here, with id -1 and its own hunter prefab.
        hunters.m_defaultBoidSetting = new SkinSetting { m_id = -1, m_name = "Hunter", m_prefab = Host.Boid("Hunter", new Vector3(35f, 0f), true) };
        hunters.m_defaultFlockSize = 2;
        hunters.m_target = fishPos.transform;
        // Hunters steer toward FishPos only within 30 units. A hunter 35 units away just wanders,
        // and once closer it eats any player fish within 1.5 units.
        hunters.threasholdTarget = 30f;
        hunters.coefTarget = 3f;
        hunters.m_maxVelocity = 9f;
        controller.m_flocks.Add(hunters);

        GameObject steering = Host.Child("Steering", root);
        // Steering drives the player flock; the two named sprites show which arrow is active in
        // the state report.
        LeftRightMove move = steering.AddComponent<LeftRightMove>();
        move.m_boidController = player;
        move._active = new Sprite { name = "active" };
        move._inactive = new Sprite { name = "inactive" };
        move.m_leftButton = Host.Add<Image>("Left", steering);
        move.m_rightButton = Host.Add<Image>("Right", steering);

        PauseDisplay pause = Host.Add<PauseDisplay>("PausePanel", root);
        pause.m_missionCurrent = Host.Child("MissionCurrent", pause.gameObject);
        pause.m_missionNext = Host.Child("MissionNext", pause.gameObject);

        // The mission panel is built before the root is activated, so its controller also wakes
        // with its fields set.
        BuildMissionPanel(root);
        root.SetActive(true);
    }

    static void BuildMissionPanel(GameObject p_root)
    {
        // The reward popup is a prefab, kept inactive under the prefab parent, with its own
        // currency and mission displays.
        GameObject popup = Host.Prefab("RewardPopup");
        popup.AddComponent<CurrencyDisplay>().m_text = Text("Currency", popup);
        MissionDisplay(popup);

        GameObject panel = Host.Child("MissionPanel", p_root);
        MissionController missions = panel.AddComponent<MissionController>();
        // The reward text sits on the panel itself, where State finds it with GetComponent.
        panel.AddComponent<RewardDisplay>().m_reward = Text("Reward", panel);
        missions.m_popup = popup;
        missions.m_animation = panel.AddComponent<Animation>();
        missions.m_animator = panel.AddComponent<Animator>();
        missions.m_rootCurrent = Host.Child("Current", panel);
        missions.m_missionDisplay = MissionDisplay(missions.m_rootCurrent);
        // Claim sits under ClaimRoot under Current, so hiding Current also hides Claim in the
        // report.
        missions.m_rootClaim = Host.Child("ClaimRoot", missions.m_rootCurrent);
        missions.m_buttonClaim = Host.Child("Claim", missions.m_rootClaim);
        missions.m_buttonReplace = Host.Child("Replace", missions.m_rootCurrent);
        missions.m_iconAd = Host.Child("AdIcon", missions.m_buttonReplace);
        missions.m_rootReward = Host.Child("RewardRoot", missions.m_rootCurrent);
        missions.m_rootNew = Host.Child("New", panel);
        missions.m_buttonNew = Host.Child("NewMission", missions.m_rootNew);
        missions.m_buttonContinue = Host.Child("Continue", panel);
        missions.m_buttonRoot = Host.Child("Buttons", panel);
        missions.m_buttonDoubleReward = Host.Child("DoubleReward", missions.m_buttonRoot);
        missions.m_next = Host.Child("Next", panel);
        missions.m_nextMinigame = Host.Child("NextMinigame", missions.m_next);
        missions.m_nextTimer = Host.Child("NextTimer", missions.m_next);
        // The button row and the next-game section start hidden.
        missions.m_buttonRoot.SetActive(false);
        missions.m_next.SetActive(false);
        missions.m_rewardFX = Host.Add<GenerateItem>("RewardFX", panel);
        // Reward effects are made from an empty Coin prefab.
        missions.m_rewardFX.m_prefab = Host.Prefab("Coin");
        missions.m_promote = Host.Add<SkinDisplay>("Promote", panel);
        missions.m_promote.m_name = Text("Name", missions.m_promote.gameObject);
        missions.m_promoteCurrency = Host.Add<SkinDisplay>("PromoteCurrency", panel);
        missions.m_promoteCurrency.m_name = Text("Name", missions.m_promoteCurrency.gameObject);
    }

    public static void BuildMinigame()
    {
        GameObject root = new GameObject("SceneMinigame");
        // Same pattern as the game scene: the root stays inactive until every field is set.
        root.SetActive(false);
        Host.Add<Camera>("Main Camera", root);

        // The new-skin popup is a prefab with a canvas, a SkinSelection and a name display.
        GameObject popup = Host.Prefab("PopupNewSkin");
        popup.AddComponent<Canvas>();
        popup.AddComponent<SkinSelection>();
        popup.AddComponent<SkinSettingDisplay>().m_name = Text("Name", popup);

        MinigameSystem minigame = Host.Add<MinigameSystem>("Minigame", root);
        minigame.m_popupNewSkin = popup;
        minigame.m_animatorButton = minigame.gameObject.AddComponent<Animator>();
        minigame.m_menu = Host.Child("Menu", root);
        minigame.m_hookButtonDisplay = Host.Add<ButtonDisplay>("HookButton", minigame.m_menu);
        minigame.m_promote = Host.Add<SkinDisplay>("Promote", root);
        minigame.m_promote.m_name = Text("Name", minigame.m_promote.gameObject);
        minigame.m_retry = Host.Child("Retry", root);
        // The retry panel starts hidden. It holds a counter, a free choice and a paid group with a
        // price and an ad button.
        minigame.m_retry.SetActive(false);
        minigame.m_retryCounter = Text("Counter", minigame.m_retry);
        minigame.m_retryFree = Host.Child("Free", minigame.m_retry);
        minigame.m_retryButtons = Host.Child("Paid", minigame.m_retry);
        minigame.m_retryPrice = Text("Price", minigame.m_retryButtons);
        minigame.m_retryAdButtonDisplay = Host.Add<ButtonDisplay>("Ad", minigame.m_retryButtons);

        GameObject hook = Host.Child("Hook", root);
        minigame.m_hook = hook.transform;
        minigame.m_hookSpeedX = 10f;
        // The hook moves at 10 units per second across and 30 down, per the field names.
        minigame.m_hookSpeedY = 30f;
        minigame.m_animatorHook = hook.AddComponent<Animator>();
        minigame.m_hookSpriteRenderer = hook.AddComponent<SpriteRenderer>();
        minigame.m_hookSound = hook.AddComponent<AudioSource>();
        minigame.m_hookIcon = Host.Add<Image>("Icon", minigame.m_menu);
        // Two snap points, each 2 units below the hook and 1 unit to either side.
        minigame.m_hookSnap = new List<Transform> { Host.Child("SnapLeft", hook).transform, Host.Child("SnapRight", hook).transform };
        minigame.m_hookSnap[0].localPosition = new Vector3(-1f, -2f);
        minigame.m_hookSnap[1].localPosition = new Vector3(1f, -2f);
        minigame.m_skins = new List<MinigameSkin>();
        // Slots step 6 right and 4.5 down: slot 1 at (-12, -20) and slot 5 at (12, -38).
        for (int i = 0; i < 5; i++)
        {
            MinigameSkin slot = Host.Add<MinigameSkin>("Slot" + (i + 1), root);
            slot.transform.localPosition = new Vector3(6f * i - 12f, -20f - 4.5f * i);
            minigame.m_skins.Add(slot);
        }
        root.SetActive(true);
    }
}
