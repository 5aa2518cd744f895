/*
 * Drives the mission panel. UpdateDisplay switches the roots and buttons according to the current
 * mission and ad readiness, and runs again on MissionStackUpdateEvent and on a new-mission ad.
 * Claim pays out through MissionSystem.Claim, and StartAnimation then schedules the sound, reward
 * effect, currency notification and buttons. A watched double-reward ad replays that animation.
 * Replace either acts at once or waits for this controller's ad to complete.
 */
using UnityEngine;
using UnityEngine.UI;
public class MissionController : MonoBehaviour
{
    public Animation m_animation;
    public GameObject m_rootCurrent;
    public GameObject m_rootNew;
    public GameObject m_buttonReplace;
    public GameObject m_buttonClaim;
    public GameObject m_buttonNew;
    public GameObject m_popup;

    public MissionDataDisplay m_missionDisplay;
    public Animator m_animator;
    public GameObject m_buttonContinue;
    public GameObject m_buttonDoubleReward;
    public GameObject m_buttonRoot;
    public GameObject m_next;
    public GameObject m_iconAd;
    public GenerateItem m_rewardFX;
    public GameObject m_nextMinigame;
    public GameObject m_nextTimer;

    public GameObject m_rootReward;
    public GameObject m_rootClaim;

    public SkinDisplay m_promote;
    public SkinDisplay m_promoteCurrency;
    private bool _doubleRewardUsed;
    private bool _replaceUsed;
    private bool _claimUsed;
    private bool _init;
    
    private void Awake()
    {
        // Subscribing in Awake lets the HandleEvent overloads receive events published before
        // Start runs.
        NotificationSystem.Subscribe(this);
    }

    private void Start()
    {
        SkinSetting promoteSkin = Bloop.Game.Data.m_skins.Find(s => s.m_id == 126);
        if (m_promote != null && promoteSkin != null)
        {
            m_promote.SetSkin(promoteSkin);
        }

        SkinSetting promoteCurrencySkin = Bloop.Game.Data.m_skins.Find(s => s.m_id == 33);
        if (m_promoteCurrency != null && promoteCurrencySkin != null)
        {
            m_promoteCurrency.SetSkin(promoteCurrencySkin);
        }


        UpdateDisplay();

        if (m_animator != null)
        {
            m_rootClaim.SetActive(true);
            m_rootReward.SetActive(false);
        }
        
    }
    private void EnableButtons()
    {
        // The double-reward offer needs an unused offer, a ready ad, a mission count above 1, and
        // the user not owning skin id 33.
        bool displayDoubleReward = !_doubleRewardUsed && AdSystem.IsReadyAdVideo() && (Bloop.Game.User.m_missionCount > 1) && (!Bloop.Game.User.m_skins.Contains(33));
        bool displayNext = MissionSystem.RemainingTime > 0;
        if (m_buttonContinue != null)
        {
            m_buttonContinue.SetActive(true);
        }
        if (m_buttonRoot != null)
        {
            m_buttonRoot.SetActive(displayDoubleReward);
        }

        if (m_next != null)
        {
            m_next.SetActive(displayNext);
        }

        if (m_buttonDoubleReward != null)
        {
            m_buttonDoubleReward.SetActive(displayDoubleReward);
            if (m_buttonDoubleReward.activeInHierarchy)
            {
                NotificationSystem.Publish(new DisplayAdEvent(AdType.DoubleReward, MissionSystem.LastReward));
            }
        }

        if (m_nextMinigame != null)
        {
            // This is the shortfall to afford a minigame. With a price of 500 and 400 currency it
            // is 100, so the shortcut shows; with 600 currency it is −100 and the shortcut stays
            // hidden.
            int priceEstimated = Bloop.Game.Data.m_priceMinigame - Bloop.Game.User.m_currency;
            m_nextMinigame.SetActive(m_buttonDoubleReward != null && m_buttonDoubleReward.activeInHierarchy && MinigameSystem.SkinAvailable() && priceEstimated > 0 && priceEstimated <= 150);
        }

        if (m_nextTimer != null)
        {
            // The timer is shown only where the minigame shortcut is not, and only while time
            // remains.
            m_nextTimer.SetActive((m_nextMinigame == null || !m_nextMinigame.activeInHierarchy) && MissionSystem.RemainingTime > 0);
        }
        
    }
    private void StartAnimation(float p_delay = 0f)
    {
        if (m_animator != null)
        {
            // Invoke finds methods by name, so renaming the invoked methods breaks these calls.
            // From Claim (delay 0.25) the effect starts at 0.25 s, the sound at 1 s, and the
            // currency update and buttons at 2 s.
            float delay = 1.75f + p_delay;
            m_animator.SetTrigger("Claim");
            if (m_buttonContinue != null)
            {
                m_buttonContinue.SetActive(false);
            }
            if (m_buttonRoot != null)
            {
                m_buttonRoot.SetActive(false);
            }

            Invoke("PlaySound", 1.0f);
            Invoke("GenerateReward", p_delay);
            Invoke("SendNotification", delay);
            Invoke("EnableButtons", delay);
        }
    }

    public void PlaySoundPop()
    {
        AudioSystem.PlaySFX("RewardPop");
    }
    public void PlaySound()
    {
        AudioSystem.PlaySFX("Reward");
    }
    public void GenerateReward()
    {
        if (m_rewardFX != null)
        {
            m_rewardFX.Generate();
        }
    }
    public void SendNotification()
    {
        NotificationSystem.Publish(new CurrencyUpdateEvent());
    }
    public void HandleEvent(MissionAnimationEndEvent p_event)
    {
        Mission mission = Bloop.Game.User.MissionCurrent;
        if (mission.Success)
        {
            SceneSystem.FlashEffect(1f);
            Invoke("RewardPopup", 0.5f);
        }
    }
    public void RewardPopup()
    {
        if(m_popup != null)
        {
            GameObject p = Popup.Display(m_popup, false);
            CurrencyDisplay currency = p.GetComponent<CurrencyDisplay>();
            currency.m_text.text = Bloop.Utils.FormatNumber(Bloop.Game.User.m_currency);
            MissionDataDisplay missionDataDisplay = p.GetComponent<MissionDataDisplay>();
            missionDataDisplay.SetMission(Bloop.Game.User.MissionCurrent);
        }
    }
    public void UpdateDisplay()
    {
        bool displayAd = AdSystem.IsReadyAdVideo();
        if (m_rootNew != null)
        {
            // The new-mission root needs no current mission and time left in MissionSystem.
            m_rootNew.SetActive(Bloop.Game.User.MissionCurrent == null && MissionSystem.RemainingTime > 0);
        }
        if (m_buttonNew != null)
        {
            m_buttonNew.SetActive(displayAd);
        }
        if (m_rootCurrent != null)
        {
            m_rootCurrent.SetActive(Bloop.Game.User.MissionCurrent != null);
        }
        if (Bloop.Game.User.MissionCurrent != null)
        {

            Mission m = Bloop.Game.User.MissionCurrent;
            if (m_missionDisplay != null)
            {
                m_missionDisplay.SetMission(m);
            }
            if (m_buttonClaim != null)
            {
                m_buttonClaim.SetActive(m.Success);
            }
            if (m_buttonReplace != null)
            {
                // Replacing is offered once per controller, and only for a mission that has not
                // succeeded, has more than one game counted and has an ad ready.
                m_buttonReplace.SetActive(!m.Success && !_replaceUsed && displayAd && m.m_gameCount > 1);
            }
            if (m_iconAd != null)
            {
                m_iconAd.SetActive(!Bloop.Game.User.m_skins.Contains(126));
            }
        }

        // _init limits the ad offer event to one per controller. It stays false when the mission
        // has already succeeded, so a later update can still send the event.
        if (!_init && isActiveAndEnabled && displayAd && m_buttonNew != null && m_buttonReplace != null)
        {
            if (Bloop.Game.User.MissionCurrent == null)
            {
                _init = true;
                NotificationSystem.Publish(new DisplayAdEvent(AdType.NewMission));
            }
            else
            {
                if(!Bloop.Game.User.MissionCurrent.Success) {
                    _init = true;
                    NotificationSystem.Publish(new DisplayAdEvent(AdType.ReplaceMission));
                }
            }
            
        }
    }
    public void HandleEvent(WatchAdEvent p_event)
    {
        if (p_event.m_type == AdType.NewMission)
        {
            UpdateDisplay();
        }
        if (p_event.m_type == AdType.DoubleReward)
        {
            // The replay runs with no delay: the effect starts at once and the buttons return
            // after 1.75 s, now without the double-reward offer.
            _doubleRewardUsed = true;

            if (m_animator != null)
            {
                m_animator.CrossFade("Claim", 0f, 0, 0.25f);
            }
            Invoke("PlaySoundPop", 0.1f);
            StartAnimation();
        }
    }
    public void HandleEvent(MissionStackUpdateEvent p_event)
    {
        UpdateDisplay();
    }
    public void Replace()
    {
        // Owning skin id 126 skips the ad. Otherwise the replacement happens when this
        // controller's ad completes.
        if (Bloop.Game.User.m_skins.Contains(126))
        {
            ReplaceMission();
        }
        else
        {
            AdSystem.DisplayAdVideo(this);
        }
    }
    public void ReplaceMission()
    {
        if (m_animation != null)
        {
            m_animation.Rewind();
            m_animation.Play();
        }
        _replaceUsed = true;
        MissionSystem.Replace();
        // This event is published on both paths, including the one that shows no ad.
        NotificationSystem.Publish(new WatchAdEvent(AdType.ReplaceMission));
    }
    public void HandleEvent(VideoAdCompleteEvent p_event)
    {

        if (p_event.m_sender == this && p_event.m_complete)
        {
            ReplaceMission();
        }
    }
    public void Claim()
    {
        // _claimUsed allows only one claim per controller.
        if (Bloop.Game.User.MissionCurrent != null && !_claimUsed)
        {
            Mission m = Bloop.Game.User.MissionCurrent;
            if (m.Success)
            {
                _claimUsed = true;
                int reward = MissionSystem.Claim(Bloop.Game.User.MissionCurrent);
                NotificationSystem.Publish(new MissionStackUpdateEvent());
                // RewardDisplay is read from this same GameObject and shows the amount that
                // MissionSystem.Claim returned.
                RewardDisplay rd = GetComponent<RewardDisplay>();
                rd.SetReward(reward);
                AudioSystem.PlaySFX("RewardPressed");
                Invoke("PlaySoundPop", 0.6f);
                StartAnimation(0.25f);
            }
        }
    }
}
