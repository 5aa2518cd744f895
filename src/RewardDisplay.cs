/*
 * Shows a reward as a plus sign and a thousands-grouped number, for example "+12,500".
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardDisplay : MonoBehaviour
{
    public Text m_reward;

    public void SetReward(int p_reward)
    {
        m_reward.text = "+" + Bloop.Utils.FormatNumber(p_reward);
    }
}
