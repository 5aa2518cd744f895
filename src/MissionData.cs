/*
 * MissionData is a serialized mission template: its reward comes from the difficulty, and its
 * description is a localized text with placeholders filled in. Mission is one player's instance of
 * a template. It stores the template name, looks the template up lazily, and adjusts the reward
 * from the user's state. Percent relates the instance's progress to the template's goal.
 */
using System;
using UnityEngine.Serialization;
using UnityEngine;

[Serializable]
public class MissionData {
    public string m_name;
    public string m_text;
    [NonSerialized]
    string _description;
    [Range(1, 3)]
    public int m_difficulty;
    public int Reward {
        get {
            // Difficulty 1, or any value other than 2 or 3, yields 150.
            int reward = 150;
            if (m_difficulty == 3)
            {
                reward = 500;
            }
            else if (m_difficulty == 2)
            {
                reward = 300;
            }
            return reward;
        }
    }
    [Space]
    public MissionGoal m_goal;
    public int m_goalValue;
    [Space]
    public MissionType m_type;
    public int m_timer;
    [Space]
    [FormerlySerializedAs("m_conditionFish")]
    public bool m_conditionSkin;
    public bool m_conditionAction;
    public string Description {
        get {
            // The text is built on first read and then cached; an empty result is rebuilt on every
            // call.
            if (string.IsNullOrEmpty(_description))
            {
                _description = LanguageManager.GetStringForKey(m_text)
                    .Replace("[X]", m_goalValue.ToString())
                    .Replace("[T]", m_timer.ToString());
            }
            return _description;
        }
    }
}

[Serializable]
public class Mission {
    public int m_gameCount;
    public string m_missionData;
    public float m_progression;
    public float m_progressionPrevious;

    public bool m_new;
    [FormerlySerializedAs("m_conditionFish")]
    public int m_conditionSkin;
    public int m_conditionAction;
    public int m_number;

    MissionData _data;
    public Mission(MissionData p_data)
    {
        m_number = Bloop.Game.User.m_missionCount;
        m_new = true;
        m_missionData = p_data.m_name;
        _data = p_data;
        // A fresh Mission has m_conditionSkin 0, so a mission with a skin condition always draws a
        // random skin here.
        if (_data.m_conditionSkin && m_conditionSkin <= 0)
        {
            m_conditionSkin = RandomSkin.GetRandom(false, false, Bloop.Game.Data.m_excludeSkinId).m_id;
        }
    }
    public bool Failed { get; set; }
    public bool Success { get; set; }
    public int Number { get { return m_number + 1; } }
    public bool Finished { get { return Success || Failed; } }

    public string Description
    {
        get
        {
            if (Data.m_conditionSkin)
            {
                string skinName = string.Empty;
                SkinSetting skin = Bloop.Game.Data.m_skins.Find(f => f.m_id == m_conditionSkin);
                if (skin != null)
                {
                    skinName = skin.m_name;
                }
                return Data.Description.Replace("[Z]", skinName);
            }
            return Data.Description;
        }
    }

    public string Title { get { return LanguageManager.GetStringForKey("title.mission").Replace("[X]", Number.ToString()); } }

    public MissionData Data {
        get {
            if (_data == null)
            {
                // The template is looked up lazily by name, so an instance with no cached template
                // finds it here. A name that is not in m_missions leaves it null.
                _data = Bloop.Game.Data.m_missions.Find(m => m.m_name == m_missionData);
            }
            return _data;
        }
    }
    public int Reward
    {
        get
        {
            int value = Data.Reward;
            // Example: difficulty 2 gives 300. When the user's mission count is 1 the reward
            // becomes 500, and owning skin id 33 doubles either value, to 600 or 1000.
            if(Bloop.Game.User.m_missionCount == 1)
            {
                value = 500;
            }
            if (Bloop.Game.User.m_skins.Contains(33))
            {
                value *= 2;
            }

            return value;
        }
    }
    public float Percent
    {
        get
        {
            // This is float division: progress 3 toward a goal of 10 gives 0.3, and a goal of 0
            // gives infinity or NaN rather than an exception.
            return m_progression / Data.m_goalValue;
        }
    }
}
