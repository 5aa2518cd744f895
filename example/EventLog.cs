/*
 * Writes one console line for each game event it receives. Program subscribes it to
 * NotificationSystem, and each HandleEvent overload formats the fields of one event type. The kill
 * line also reads live objects from the game scene: the blood animator's state, the main camera's
 * position and the FishPos position.
 */
using System;

/// <summary>
/// Prints the game's events as they happen.
/// </summary>
public class EventLog
{
    public void HandleEvent(CaptureEvent p_event)
    {
        Console.WriteLine("  capture: a " + p_event.m_boid.setting.m_name + " fish joins the flock");
    }

    public void HandleEvent(KillBoidEvent p_event)
    {
        // The scene lookups find the Blood, Main Camera and FishPos objects that Scenes.BuildGame
        // creates.
        Console.WriteLine("  kill: a hunter eats a " + p_event.m_boid.setting.m_name + " fish; blood: " + UnityEngine.Object.FindObjectOfType<BloodAnimation>().m_animator.m_state
            + ", camera jolted to " + UnityEngine.Camera.main.transform.position + " from the flock at " + UnityEngine.Object.FindObjectOfType<FishPos>().transform.position);
    }

    public void HandleEvent(GameOverEvent p_event)
    {
        // The best-score suffix is added only when the event's flag is true.
        Console.WriteLine("  game over: score " + p_event.m_score + ", time " + p_event.m_timer.ToString("0.0") + " s" + (p_event.m_newBestScore ? ", new best score" : ""));
    }

    public void HandleEvent(NewSkinEvent p_event)
    {
        Console.WriteLine("  new skin: " + p_event.m_id + " (" + p_event.m_type + ")");
    }

    public void HandleEvent(VideoAdCompleteEvent p_event)
    {
        Console.WriteLine("  ad video " + (p_event.m_complete ? "watched" : "skipped"));
    }
}
