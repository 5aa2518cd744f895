/*
 * Fills a mission card from a Mission: it enables the icon that matches the template's goal and
 * sets the description and title texts. Each UI field is optional and is skipped when unassigned.
 * A null mission leaves the card unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDataDisplay : MonoBehaviour
{
    public Image m_iconImageMascot;
    public Image m_iconImageFish;
    public Image m_iconImageSummon;
    public Image m_iconImageTap;
    public Image m_iconImageFever;
    public Text m_text;
    public Text m_title;

    public void SetMission(Mission p_mission)
    {
        if (p_mission != null)
        {
            MissionData data = p_mission.Data;

            if (m_iconImageMascot != null)
            {
                m_iconImageMascot.enabled = data.m_goal == MissionGoal.Catch;
            }
            if (m_iconImageFish != null)
            {
                m_iconImageFish.enabled = data.m_goal == MissionGoal.SpecificSkinCatch;
            }
            if (m_iconImageSummon != null)
            {
                // For a Use goal, m_conditionAction selects the icon: 0, 1 and 2 each enable one,
                // and any other value shows none.
                m_iconImageSummon.enabled = data.m_goal == MissionGoal.Use && p_mission.m_conditionAction == 0;
            }
            if (m_iconImageTap != null)
            {
                m_iconImageTap.enabled = data.m_goal == MissionGoal.Use && p_mission.m_conditionAction == 1;
            }
            if (m_iconImageFever != null)
            {
                m_iconImageFever.enabled = data.m_goal == MissionGoal.Use && p_mission.m_conditionAction == 2;
            }

            if (m_text != null)
            {
                m_text.text = p_mission.Description;
            }

            if (m_title != null)
            {
                m_title.text = p_mission.Title;
            }
        }
    }
}
