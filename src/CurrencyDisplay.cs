/*
 * Shows the user's currency as formatted text, filled once at Start and again on each
 * CurrencyUpdateEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyDisplay : MonoBehaviour
{
    public Text m_text;

    void Start()
    {
        NotificationSystem.Subscribe(this);
        HandleEvent(new CurrencyUpdateEvent());
    }

    public void HandleEvent(CurrencyUpdateEvent p_event)
    {
        m_text.text = Bloop.Utils.FormatNumber(Bloop.Game.User.m_currency);
    }
}
