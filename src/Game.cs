/*
 * Keeps one persistent object that owns the player's UserData, loads it from the encrypted save at
 * startup and writes it back after changes. Awake fills the shared static _user, then refreshes
 * missions; event handlers update counters on _user and call SaveUser.
 */
using System.IO;
using UnityEngine;

namespace Bloop;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; Data dereferences it, so reading Data before then throws.
    /// </summary>
    static Game Instance;
    static UserData _user;

    public GameData m_data;
    public GameObject m_prefabAnalytics;

    public static UserData User { get { return _user; } }
    public static GameData Data { get { return Instance.m_data; } }

    void Awake()
    {
        // The first instance survives scene loads; later copies destroy themselves, so only one
        // subscription set and one loaded _user exist.
        if (Instance == null)
        {
            Instance = this;
            Application.targetFrameRate = 60;
            DontDestroyOnLoad(gameObject);

            NotificationSystem.Subscribe(this);
            // Created first because FromJsonOverwrite fills an existing object; with no save file
            // it keeps defaults.
            _user = new UserData();
            LoadUser();

            MissionSystem.RefreshMission();

            if (m_prefabAnalytics != null)
                Instantiate(m_prefabAnalytics);

            LanguageManager.Init();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadUser()
    {
        if (File.Exists(UserData.Path))
        {
            string contents = File.ReadAllText(UserData.Path);
            // Skipped when Data.m_excludeUserData.Contains reports the raw text, leaving defaults.
            // Data works here only because Instance is already set.
            if (!Data.m_excludeUserData.Contains(contents))
            {
                contents = CryptoSystem.Decryption(contents);
                // Rewriting these key names in the decrypted JSON lets values stored under them
                // fill the fields with the replacement names.
                contents = contents.Replace(@"m_newFish", @"m_newSkin");
                contents = contents.Replace(@"m_fishingFailCount", @"m_minigameFailCount");
                contents = contents.Replace(@"m_fishes", @"m_skins");
                contents = contents.Replace(@"m_fishSelected", @"m_skinSelected");
                contents = contents.Replace(@"m_conditionFish", @"m_conditionSkin");
                contents = contents.Replace(@"m_fishingCount", @"m_minigameCount");
                JsonUtility.FromJsonOverwrite(contents, _user);
            }
        }
    }

    public void SaveUser()
    {
        string contents = JsonUtility.ToJson(_user);
        contents = CryptoSystem.Encryption(contents);
        // Written beside the save first, then moved over it, so a failed write keeps the old save.
        File.WriteAllText(UserData.Path + ".tmp", contents);
        File.Move(UserData.Path + ".tmp", UserData.Path, true);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Saves on pausing only, not on resuming.
        if (pauseStatus)
        {
            SaveUser();
        }
    }

    public static void AddSkin(SkinSetting p_setting)
    {
        if (Instance != null && p_setting != null)
        {
            // An owned skin is ignored and triggers no save.
            if (!_user.m_skins.Contains(p_setting.m_id))
            {
                _user.m_skins.Add(p_setting.m_id);
                Instance.SaveUser();
            }
        }
    }

    public void HandleEvent(PurchaseEvent p_event)
    {
        // A non-integer id such as "abc" makes int.Parse throw.
        int id = int.Parse(p_event.m_id);
        if (!User.m_skins.Contains(id))
        {
            User.m_purchaseCount++;
            User.m_skins.Add(id);
            User.m_animationSkinUnlocked.Add(id);
            // Saved before publishing, so the state is on disk before listeners and the scene load
            // run.
            Instance.SaveUser();
            NotificationSystem.Publish(new NewSkinEvent(Availability.Pay, id));
            SceneSystem.Load("SceneGame");
        }
    }

    public void HandleEvent(WatchAdEvent p_event)
    {
        User.m_adWatchCount++;
        SaveUser();
    }

    public void HandleEvent(ShareScoreEvent p_event)
    {
        User.m_shareCount++;
        SaveUser();
    }

    public void HandleEvent(ShareSkinEvent p_event)
    {
        User.m_shareCount++;
        SaveUser();
    }

    public void HandleEvent(GameOverEvent p_event)
    {
        User.m_forcedAd++;
        // m_forcedAd is not reset here, so a non-paying user gets the ad from the fifth game over
        // on: counts 1 to 4 skip it, 5 and later show it when ready.
        if (User.m_purchaseCount == 0 && User.m_forcedAd >= 5 && AdSystem.IsReadySkippableVideo())
        {
            AdSystem.DisplayAdSkippableVideo();
        }

        User.m_gameCounter++;
        User.m_playTime += p_event.m_timer;

        if (p_event.m_newBestScore)
        {
            _user.m_bestScore = p_event.m_score;
        }

        SaveUser();
    }

    public void HandleEvent(SkinSelectionEvent p_event)
    {
        SaveUser();
    }

    public void HandleEvent(NewSkinEvent p_event)
    {
        SaveUser();
    }

    public void HandleEvent(CurrencyUpdateEvent p_event)
    {
        // Currency changes are written only once the game is over.
        if (GameController.IsGameOver)
        {
            SaveUser();
        }
    }

    public void HandleEvent(MissionStackUpdateEvent p_event)
    {
        SaveUser();
    }

    public void HandleEvent(DisplayCollectionEvent p_event)
    {
        SaveUser();
    }

    public void HandleEvent(AudioMuteEvent p_event)
    {
        SaveUser();
    }
}
