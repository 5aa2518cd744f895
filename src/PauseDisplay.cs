/*
 * Toggles two objects at Start and on each MissionStackUpdateEvent: m_missionCurrent while
 * User.MissionCurrent is set, m_missionNext only when it is unset and RemainingTime is positive,
 * else neither.
 */
using UnityEngine;

public class PauseDisplay : MonoBehaviour
{
    public GameObject m_missionCurrent;
    public GameObject m_missionNext;

    void Start()
    {
        NotificationSystem.Subscribe(this);
        UpdateDisplay();
    }

    public void HandleEvent(MissionStackUpdateEvent p_event)
    {
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        m_missionCurrent.SetActive(Bloop.Game.User.MissionCurrent != null);
        m_missionNext.SetActive(Bloop.Game.User.MissionCurrent == null && MissionSystem.RemainingTime > 0);
    }
}
