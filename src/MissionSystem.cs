using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gives, advances, pays and replaces the user's missions. One instance is subscribed for the
/// events that advance them.
/// </summary>
public class MissionSystem
{
    static MissionSystem _handler;

    /// <summary>The reward of the last claim, paid again by a watched double-reward ad.</summary>
    public static int LastReward;

    /// <summary>Seconds until the next mission may be given.</summary>
    public static float RemainingTime
    {
        get { return Math.Max(0f, (float)(new DateTime(Bloop.Game.User.m_nextMissionTime) - DateTime.UtcNow).TotalSeconds); }
    }

    public static void RefreshMission()
    {
        if (_handler == null)
        {
            _handler = new MissionSystem();
            NotificationSystem.Subscribe(_handler);
        }
        UserData user = Bloop.Game.User;
        if (user.MissionCurrent == null && RemainingTime <= 0)
        {
            NewMission();
        }
        foreach (Mission m in user.m_missions)
        {
            m.Success = m.m_progression >= m.Data.m_goalValue;
        }
    }

    static Mission Create(string p_exclude)
    {
        List<MissionData> missions = Bloop.Game.Data.m_missions.FindAll(m => m.m_name != p_exclude);
        return new Mission(missions[UnityEngine.Random.Range(0, missions.Count)]);
    }

    static void NewMission()
    {
        Bloop.Game.User.m_missions.Insert(0, Create(null));
        Bloop.Game.User.m_missionCount++;
    }

    /// <summary>Pays the mission, takes it off the stack and starts the wait for the next.</summary>
    public static int Claim(Mission p_mission)
    {
        UserData user = Bloop.Game.User;
        LastReward = p_mission.Reward;
        user.m_currency += LastReward;
        user.m_missions.Remove(p_mission);
        user.m_nextMissionTime = DateTime.UtcNow.AddSeconds(Bloop.Game.Data.m_missionDelay).Ticks;
        return LastReward;
    }

    /// <summary>Puts another mission in place of the current one, keeping its number.</summary>
    public static void Replace()
    {
        Mission current = Bloop.Game.User.MissionCurrent;
        Mission mission = Create(current.m_missionData);
        mission.m_number = current.m_number;
        Bloop.Game.User.m_missions[0] = mission;
        NotificationSystem.Publish(new MissionStackUpdateEvent());
    }

    public void HandleEvent(CaptureEvent p_event)
    {
        Mission m = Bloop.Game.User.MissionCurrent;
        if (m == null || m.Success)
        {
            return;
        }
        MissionData data = m.Data;
        if (data.m_goal == MissionGoal.Catch || data.m_goal == MissionGoal.SpecificSkinCatch && p_event.m_boid.setting.m_id == m.m_conditionSkin)
        {
            m.m_progression++;
            if (m.m_progression >= data.m_goalValue)
            {
                m.Success = true;
                NotificationSystem.Publish(new MissionStackUpdateEvent());
                InfoBar.DisplayMessage(LanguageManager.GetStringForKey("mission.success"), InfoIcon.Success);
            }
        }
    }

    public void HandleEvent(GameOverEvent p_event)
    {
        if (Bloop.Game.User.MissionCurrent != null)
        {
            Bloop.Game.User.MissionCurrent.m_gameCount++;
        }
    }

    public void HandleEvent(WatchAdEvent p_event)
    {
        if (p_event.m_type == AdType.NewMission)
        {
            Bloop.Game.User.m_nextMissionTime = 0;
            NewMission();
            NotificationSystem.Publish(new MissionStackUpdateEvent());
        }
        else if (p_event.m_type == AdType.DoubleReward)
        {
            Bloop.Game.User.m_currency += LastReward;
        }
    }
}
