/*
 * Does the engine's part of the game without Unity's scene and prefab files. Start resets the
 * engine, points the save folder at the given path and fills a GameData from the GameData text
 * asset. It then attaches prefabs and named sprites built in code, creates the Game object,
 * registers the Scenes builders and loads SceneGame. Every prefab is a child of one inactive
 * object that survives scene loads, and Prefab, Child, Add and Boid all build on that parent.
 * Command turns one text line into taps, scene loads or frame runs on the current scene's objects.
 * State reports the user data and each panel the scene has.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part: loads the game data asset, creates the Game object, builds the scenes
/// and prefabs that Unity's files would hold, runs the frames and turns commands into taps.
/// </summary>
public static class Host
{
    /// <summary>
    /// Fixed frame step of 1/60 s passed to every Engine.Frame call, so "run 60" passes steps that
    /// sum to one second.
    /// </summary>
    public const float Delta = 1f / 60f;
    /// <summary>
    /// Inactive parent of every prefab, so nothing under it is active in the hierarchy while it
    /// serves as a template.
    /// </summary>
    static GameObject _prefabs;

    public static void Start(string p_dataPath)
    {
        Engine.Reset();
        // Set before the Game object exists, so the save file goes under the folder given on the
        // command line.
        Application.persistentDataPath = p_dataPath;
        _prefabs = new GameObject("Prefabs");
        // Deactivated before any child is added, so no prefab is ever active under it.
        _prefabs.SetActive(false);
        Object.DontDestroyOnLoad(_prefabs);

        GameData data = new GameData();
        // The JSON overwrites fields of the new GameData in place. Object references such as
        // prefabs and sprites are filled in below by code.
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("GameData").text, data);
        // Angles start at 1 rad and grow by 0.7 rad per skin at radius 25. Skin 0 sits near (13.5,
        // 21.0), since cos 1 ≈ 0.540 and sin 1 ≈ 0.841.
        for (int i = 0; i < data.m_skins.Count; i++)
        {
            // Each skin's free fish appear on a ring around the player's start.
            data.m_skins[i].m_prefab = Boid(data.m_skins[i].m_name, new Vector3(25f * Mathf.Cos(1 + 0.7f * i), 25f * Mathf.Sin(1 + 0.7f * i)), false);
        }
        // Shop, feedback and blood prefabs are empty named objects; only the shop gets a
        // component.
        data.m_shop = Prefab("Shop");
        data.m_shop.AddComponent<Shop>();
        data.m_feedbackCapture = Prefab("FeedbackCapture");
        data.m_blood = Prefab("Blood");
        data.m_feedbackCollect = Prefab("FeedbackCollect");
        // Plain sprites that carry only a name, which is how they can be told apart.
        data.m_hookIconNormal = new Sprite { name = "HookIconNormal" };
        data.m_hookIconDouble = new Sprite { name = "HookIconDouble" };
        data.m_hookNormal = new Sprite { name = "HookNormal" };
        data.m_hookDouble = new Sprite { name = "HookDouble" };

        GameObject game = new GameObject("Game");
        // Created inactive so m_data is set on the Game component before it wakes on activation.
        game.SetActive(false);
        game.AddComponent<Bloop.Game>().m_data = data;
        // The builders must be registered before LoadScene, or the scene names have nothing to
        // build.
        SceneManager.m_builders["SceneGame"] = Scenes.BuildGame;
        SceneManager.m_builders["SceneMinigame"] = Scenes.BuildMinigame;
        game.SetActive(true);
        SceneManager.LoadScene("SceneGame");
        // One frame runs so the new scene's objects start before Program asks for the first state.
        Engine.Frame(Delta);
    }

    public static GameObject Prefab(string p_name)
    {
        return Child(p_name, _prefabs);
    }

    /// <summary>
    /// p_rect adds a RectTransform before parenting, for UI objects whose anchored position State
    /// reads, such as the InfoBar.
    /// </summary>
    public static GameObject Child(string p_name, GameObject p_parent, bool p_rect = false)
    {
        GameObject g = new GameObject(p_name);
        if (p_rect)
        {
            g.AddComponent<RectTransform>();
        }
        g.transform.SetParent(p_parent.transform);
        return g;
    }

    /// <summary>
    /// Makes a named child of p_parent and returns the component added to it.
    /// </summary>
    public static T Add<T>(string p_name, GameObject p_parent) where T : Component, new()
    {
        return Child(p_name, p_parent).AddComponent<T>();
    }

    /// <summary>A fish prefab; a hunter's animator follows its target.</summary>
    public static GameObject Boid(string p_name, Vector3 p_position, bool p_hunter)
    {
        // Built under the inactive prefab parent, so the template's own scripts stay inactive.
        GameObject g = Prefab(p_name);
        g.transform.localPosition = p_position;
        g.AddComponent<Rigidbody2D>();
        BoidFlocking boid = g.AddComponent<BoidFlocking>();
        boid.m_trail = g.AddComponent<TrailRenderer>();
        BoidAnimation animation = g.AddComponent<BoidAnimation>();
        animation.m_boid = boid;
        animation.m_animator = g.AddComponent<Animator>();
        // Only a hunter's animation follows a target.
        animation.m_updateTarget = p_hunter;
        // Two separate sources: one for the eat sound and one for the ambient sound, whose key
        // depends on the kind of fish.
        animation.m_audioSource = g.AddComponent<AudioSource>();
        animation.m_audioKey = "Eat";
        animation.m_audioSourceAmb = g.AddComponent<AudioSource>();
        animation.m_audioKeyAmb = p_hunter ? "HunterAmbient" : "FishAmbient";
        return g;
    }

    public static string Command(string p_line)
    {
        // Split on spaces with empty entries dropped, so a blank line or a line of spaces returns
        // an empty reply.
        string[] words = p_line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        // These lookups give null in a scene without those objects. Only a command that uses one
        // then throws NullReferenceException, which Program reports as "not in this scene".
        LeftRightMove move = Object.FindObjectOfType<LeftRightMove>();
        MissionController missions = Object.FindObjectOfType<MissionController>();
        MinigameSystem minigame = Object.FindObjectOfType<MinigameSystem>();
        switch (words[0])
        {
            case "run":
                // With no count, one frame runs; "run 30" runs 30 frames, or 0.5 s of steps.
                int frames = words.Length > 1 ? int.Parse(words[1]) : 1;
                for (int i = 0; i < frames; i++)
                {
                    Engine.Frame(Delta);
                }
                return "ran " + frames + " frames, game time " + GameController.CurrentTime.ToString("0.00") + " s";
            case "left":
            case "right":
                // Presses and holds the side named by the first word; the held side stays until a
                // matching release.
                move.OnPointerDown(words[0] == "right");
                return "holding " + words[0];
            case "release":
                // The side comes from the second word, as in "release left".
                move.OnPointerUp(words[1] == "right");
                return "released " + words[1];
            case "pause":
                Engine.ApplicationPause(true);
                return "paused: saved " + UserData.Path;
            case "scene":
                SceneSystem.Load(words[1]);
                // A frame runs after the load so the new scene is built and started before the
                // reply.
                Engine.Frame(Delta);
                return "loaded " + words[1];
            case "claim":
                missions.Claim();
                return "claim pressed";
            case "replace":
                missions.Replace();
                return "replace pressed";
            case "dive":
                minigame.TriggerDive();
                return "dive pressed";
            case "retry-pay":
                minigame.RetryPay();
                return "paid retry pressed";
            case "retry-ad":
                minigame.RetryAd();
                return "ad retry pressed";
            case "retry-free":
                minigame.RetryFree();
                return "free retry pressed";
            case "close-retry":
                minigame.CloseRetry();
                return "retry closed";
            case "select":
                Object.FindObjectOfType<SkinSelection>().Select();
                return "selected skin " + Bloop.Game.User.m_skinSelected;
            case "state":
                return State();
        }
        return "unknown command: " + p_line;
    }

    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when any parent is inactive. An
    /// example is NextMinigame while its Next parent is off.
    /// </summary>
    static string Shown(GameObject p_object)
    {
        return p_object.activeInHierarchy ? "shown" : "hidden";
    }

    /// <summary>
    /// Builds a multi-line report. Each section after the mission line appears only when its object
    /// exists in the current scene, and TrimEnd drops the final line break.
    /// </summary>
    static string State()
    {
        UserData user = Bloop.Game.User;
        StringBuilder s = new StringBuilder();
        s.AppendLine("currency: " + user.m_currency + ", skins: " + string.Join(",", user.m_skins) + ", selected: " + user.m_skinSelected);
        s.AppendLine("games: " + user.m_gameCounter + ", best score: " + user.m_bestScore + ", play time: " + user.m_playTime.ToString("0.0") + " s, ads watched: " + user.m_adWatchCount + ", shares: " + user.m_shareCount + ", purchases: " + user.m_purchaseCount);
        Mission mission = user.MissionCurrent;
        // With no current mission, the line shows the seconds until the next one instead.
        s.AppendLine(mission == null ? "mission: none, next in " + MissionSystem.RemainingTime.ToString("0") + " s"
            : "mission: " + mission.Title + ": " + mission.Description + " (" + mission.m_progression + "/" + mission.Data.m_goalValue + (mission.Success ? ", success" : "") + ", games " + mission.m_gameCount + ", reward " + mission.Reward + ")");
        BoidController player = BoidController.m_playerBoidController;
        FishPos fishPos = Object.FindObjectOfType<FishPos>();
        if (player != null && fishPos != null)
        {
            s.AppendLine("flock: " + player.m_boids.Count + " " + GameController.Skin.m_name + " at " + fishPos.transform.position + ", angle " + LeftRightMove._currentAngle.ToString("0.0") + (GameController.IsGameOver ? ", game over" : ""));
            s.AppendLine("camera: " + Camera.main.transform.position);
        }
        GradientBackground background = Object.FindObjectOfType<GradientBackground>();
        // The background line waits until the material has at least one colour written into it.
        if (background != null && background.m_material.m_colors.Count > 0)
        {
            s.AppendLine("background: top " + background.m_material.m_colors["_TopColor"] + ", bottom " + background.m_material.m_colors["_BottomColor"]);
        }
        InfoBar info = Object.FindObjectOfType<InfoBar>();
        if (info != null)
        {
            // When the mission root is active, the bar shows the mission title and text; otherwise
            // it shows the message text, with a success mark if that child is active.
            s.AppendLine("info bar: " + (info.m_rootMission.activeSelf ? info.m_missionDisplay.m_title.text + ": " + info.m_missionDisplay.m_text.text : info.m_text.text + (info.m_success.activeSelf ? " [success]" : "")) + ", alpha " + info.m_canvasGroup.alpha.ToString("0.00") + ", y " + info.GetComponent<RectTransform>().anchoredPosition.y.ToString("0"));
        }
        LeftRightMove move = Object.FindObjectOfType<LeftRightMove>();
        if (move != null)
        {
            s.AppendLine("steering: left " + Shown(move.m_leftButton.gameObject) + " (" + move.m_leftButton.sprite.name + "), right " + Shown(move.m_rightButton.gameObject) + " (" + move.m_rightButton.sprite.name + ")");
        }
        PauseDisplay pause = Object.FindObjectOfType<PauseDisplay>();
        if (pause != null)
        {
            s.AppendLine("pause panel: current mission " + Shown(pause.m_missionCurrent) + ", next mission " + Shown(pause.m_missionNext));
        }
        MissionController missions = Object.FindObjectOfType<MissionController>();
        if (missions != null)
        {
            s.AppendLine("mission panel: current " + Shown(missions.m_rootCurrent) + ", new " + Shown(missions.m_rootNew) + ", claim " + Shown(missions.m_buttonClaim) + ", replace " + Shown(missions.m_buttonReplace)
                + ", double reward " + Shown(missions.m_buttonDoubleReward) + ", next " + Shown(missions.m_next) + ", reward " + missions.GetComponent<RewardDisplay>().m_reward.text);
        }
        MinigameSystem minigame = Object.FindObjectOfType<MinigameSystem>();
        if (minigame != null)
        {
            // A caught skin's name is marked with an asterisk.
            s.AppendLine("hook: " + Shown(minigame.m_hook.gameObject) + " at " + minigame.m_hook.position + ", skins in machine: " + string.Join(",", minigame.m_skins.ConvertAll(k => k.m_setting.m_name + (k.m_catched ? "*" : ""))));
            s.AppendLine("retry panel: " + Shown(minigame.m_retry) + " (free " + Shown(minigame.m_retryFree) + ", paid " + Shown(minigame.m_retryButtons) + ", counter " + minigame.m_retryCounter.text + ")");
        }
        SkinSelection popup = Object.FindObjectOfType<SkinSelection>();
        if (popup != null)
        {
            s.AppendLine("new skin popup: " + popup.GetComponent<SkinSettingDisplay>().m_name.text);
        }
        Shop shop = Object.FindObjectOfType<Shop>();
        if (shop != null)
        {
            s.AppendLine("shop: open");
        }
        return s.ToString().TrimEnd();
    }
}
