using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one game: resets the game's state, starts the flocks, keeps the FishPos object at the
/// player's flock centre and ends the game once when the flock is empty.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>The selected skin.</summary>
    public static SkinSetting Skin;
    public static float SpeedCoef = 1f;
    public static float SharkModeTimer;
    public static bool SharkMode { get { return SharkModeTimer > 0; } }
    /// <summary>Seconds of this game.</summary>
    public static float CurrentTime;
    public static bool IsGameOver;

    public FishPos m_fishPos;
    /// <summary>Flocks other than the player's, generated at the start.</summary>
    public List<BoidController> m_flocks;

    private int _score;

    void Awake()
    {
        Skin = Bloop.Game.Data.m_skins.Find(s => s.m_id == Bloop.Game.User.m_skinSelected);
        SpeedCoef = 1f;
        SharkModeTimer = 0f;
        CurrentTime = 0f;
        IsGameOver = false;
        NotificationSystem.Subscribe(this);
    }

    void Start()
    {
        foreach (BoidController flock in m_flocks)
        {
            flock.Generate(flock.m_defaultFlockSize, flock.m_defaultBoidSetting);
        }
        InfoBar.DisplayMission();
    }

    public void HandleEvent(CaptureEvent p_event)
    {
        _score++;
    }

    void Update()
    {
        if (IsGameOver)
        {
            return;
        }
        CurrentTime += Time.deltaTime;
        SharkModeTimer -= Time.deltaTime;
        BoidController player = BoidController.m_playerBoidController;
        m_fishPos.transform.position = player.transform.position + player.flockCenter;
        if (player.m_boids.Count == 0)
        {
            IsGameOver = true;
            NotificationSystem.Publish(new GameOverEvent(_score, CurrentTime, _score > Bloop.Game.User.m_bestScore));
        }
    }
}
