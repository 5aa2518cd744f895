using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host program on a fresh data folder, with an optional save written as the game writes
/// it, and drives it with the host's commands.
/// </summary>
static class World
{
    public static string Start(string p_save = null)
    {
        LeftRightMove._currentAngle = 0;
        AdNetwork.m_loaded = true;
        AdNetwork.m_watched = true;
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        if (p_save != null)
        {
            File.WriteAllText(Path.Combine(dir, "user.dat"), CryptoSystem.Encryption(p_save));
        }
        Host.Start(dir);
        return dir;
    }

    public static void Run(float p_seconds)
    {
        Host.Command("run " + Math.Max(1, (int)Math.Round(p_seconds * 60)));
    }

    public static BoidController Player { get { return BoidController.m_playerBoidController; } }

    public static Vector3 FlockCenter { get { return Player.transform.position + Player.flockCenter; } }

    /// <summary>Puts a free fish p_distance to the right of the flock centre.</summary>
    public static BoidFlocking FreeFishAt(float p_distance)
    {
        BoidFlocking fish = BoidFlocking.AllBoids.Find(b => b.CanCapture);
        fish.m_transform.position = FlockCenter + new Vector3(p_distance, 0);
        fish.m_rigidbody.velocity = Vector2.zero;
        return fish;
    }

    public static void RemoveHunters()
    {
        BoidFlocking.AllBoids.FindAll(b => b.controller != null && b.controller.m_target != null).ForEach(b => b.DestroyBoid());
    }

    public static void EndGame()
    {
        Player.RemoveAll();
        Run(0);
    }
}

/// <summary>Counts the events of one type.</summary>
class Counter<T>
{
    public int m_count;

    public Counter()
    {
        NotificationSystem.Subscribe(this);
    }

    public void HandleEvent(T p_event)
    {
        m_count++;
    }
}
