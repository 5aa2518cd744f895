/*
 * Runs the hook minigame. Start charges the entry price and fills the skin slots. After a
 * one-second delay, Update swings the hook between x −15 and 15. TriggerDive starts a dive, during
 * which CheckSnap can catch one skin near a snap point. When the hook is back at its starting
 * height, SkinReward either shows the skin through NewSkin or opens a retry popup with a
 * nine-second countdown. The retry paths (RetryPay, RetryAd completed through
 * VideoAdCompleteEvent, and RetryFree) all return to play through Reset, which also runs after a
 * dive that caught nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class MinigameSystem : MonoBehaviour
{
    public static int m_loopDisplay;

    private static MinigameSystem Instance;
    public static bool Skip;

    public Animator m_animatorButton;
    public Animator m_animatorHook;

    public ButtonDisplay m_retryAdButtonDisplay;
    public GameObject m_menu;

    public GameObject m_retry;
    public GameObject m_popupNewSkin;
    public GameObject m_retryFree;
    public GameObject m_retryButtons;
    public Text m_retryCounter;
    public Text m_retryPrice;
    private bool _retryUsed;

    public float m_hookSpeedX;
    public float m_hookSpeedY;

    public Transform m_hook;
    public SpriteRenderer m_hookSpriteRenderer;
    public Image m_hookIcon;

    public ButtonDisplay m_hookButtonDisplay;

    public List<Transform> m_hookSnap;
    public AudioSource m_hookSound;

    public List<MinigameSkin> m_skins;
    public SkinDisplay m_promote;

    private Vector3 _pos;
    private bool _snapped;
    private bool _diving;
    private float _hookDive;
    private float _hookDiveOriginY;
    private float _displayDelay;
    /// <summary>
    /// Seconds left on the retry popup. SkinReward sets it to 9, and Update counts it down and
    /// closes the popup at zero.
    /// </summary>
    private float _retryTimer = 9f;
    private SkinSetting _skinCatched;
    private GameObject _popup;

    /// <summary>
    /// Direction sign shared by both kinds of movement: ±1 for the horizontal swing, then −1 going
    /// down and +1 coming up during a dive.
    /// </summary>
    private float _hookCoef = 1f;
    private bool _catch;

    private bool _freeRetry;

    public static float MinigameItemSpeedMin = 8f;
    public static float MinigameItemSpeedMax = 14f;

    //id random skins forced, first -> last item of skin list (less to min quality)
    static int[] newSkinTemplate = new int[]{3, 4, 3, 4, 3, 4, 2, 3, 4, 4, 3, 4, 4, 2, 4, 4, 3, 4, 4, 4, 2, 3, 4, 4, 3, 4, 4, 2};

    /// <summary>
    /// True while at least one MiniGame-availability skin is not yet owned by the user.
    /// </summary>
    public static bool SkinAvailable()
    {
        int count = Bloop.Game.Data.m_skins.FindAll(f => f.m_availability == Availability.MiniGame && !Bloop.Game.User.m_skins.Contains(f.m_id)).Count;
        return count > 0;
    }

    private void Start()
    {
        SkinSetting promoteSkin = Bloop.Game.Data.m_skins.Find(s => s.m_id == 34);

        if (promoteSkin != null)
        {
            m_promote.SetSkin(promoteSkin);
        }

        m_loopDisplay = 0;
        NotificationSystem.Subscribe(this);
        // The screen is kept awake during the minigame; NewSkin restores the system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        Instance = this;

        AudioSystem.EnableMixer(false);
        AudioSystem.PlayMusic("MusicMinigame");

        Skip = false;
        if (m_animatorButton != null)
        {
            m_animatorButton.SetBool("Blink", true);
        }

        if (m_retryPrice != null)
        {
            m_retryPrice.text = Bloop.Game.Data.m_priceMinigame.ToString();
        }

        m_hook.gameObject.SetActive(false);
        // Dive depth relative to the starting height. The hook turns back 40 units down unless it
        // catches a skin first.
        _hookDive = -40f;

        //Random skins : define skin mandatory depending on user's skin number
        List<int> random = new List<int>();
        List<int> dumb = new List<int>();
        
        // Slot numbers in these lists are 1-based positions in m_skins. Slots listed in dumb are
        // removed, slots listed in random get GetRandom(true, …), and all others get
        // GetRandom(false, …). For example, a user with two skins loses slots 1 and 5, and slots 2
        // and 4 are forced.
        if(Bloop.Game.User.m_skins.Count <= 1)
        {
            dumb.Add(1);
            dumb.Add(2);
            dumb.Add(4);
            dumb.Add(5);

            random.Add(1);
            random.Add(2);
            random.Add(3);
            random.Add(4);
            random.Add(5);
        }
        else if(Bloop.Game.User.m_skins.Count <= 2)
        {
            dumb.Add(1);
            dumb.Add(5);

            random.Add(2);
            random.Add(4);
        }
        else if(Bloop.Game.User.m_skins.Count <= 10)
        {
            dumb.Add(1);
            dumb.Add(5);

            // The template has 28 entries and is indexed by the play count modulo 28. A count of
            // 30 reads entry 2, which is 3, so slot 3 is forced. Pay increments the count only
            // after this lookup.
            random.Add(newSkinTemplate[Bloop.Game.User.m_minigameCount % newSkinTemplate.Length]);
        }
        else
        {
            if (Bloop.Game.User.m_skins.Count <= 30)
            {
                dumb.Add(5);
            }
            random.Add(newSkinTemplate[Bloop.Game.User.m_minigameCount % newSkinTemplate.Length]);
        }

        // Walking backwards keeps the indices of entries not yet visited valid while slots are
        // being removed.
        for (int i = m_skins.Count - 1; i >= 0; i--)
        {
            MinigameSkin skinToCheck = m_skins[i];
            if (dumb.Contains(i+1))
            {
                m_skins.Remove(skinToCheck);
                Destroy(skinToCheck.gameObject);
            }
            else if (random.Contains(i+1))
            {
                skinToCheck.SetSetting(RandomSkin.GetRandom(true, true, null));
            } else
            {
                skinToCheck.SetSetting(RandomSkin.GetRandom(false, true, null));
            }
        }
        // If the user cannot afford the first play, Pay does nothing and the hook stays inactive.
        Pay();
    }
    public void CloseRetry()
    {
        m_retry.SetActive(false);
        // Undoes the Popup.count increment that SkinReward made. NewSkin then shows the caught
        // skin and adds it only if it is not yet owned.
        Popup.count--;
        NewSkin();
    }
    public void RetryPay()
    {
        // With enough currency the price is deducted and the hook is reset for another dive.
        // Otherwise the shop opens, and m_focusOnPack is true only while Popup.Display runs.
        if (Bloop.Game.User.m_currency >= Bloop.Game.Data.m_priceMinigame)
        {
            _retryUsed = true;
            Bloop.Game.User.m_currency -= Bloop.Game.Data.m_priceMinigame;
            NotificationSystem.Publish(new CurrencyUpdateEvent());
            NotificationSystem.Publish(new RetryMinigamePayEvent());
            Reset();
        }
        else
        {
            Shop shop = Bloop.Game.Data.m_shop.GetComponent<Shop>();
            shop.m_focusOnPack = true;
            shop.m_displayGift = false;
            shop.m_startIndex = 0;
            Popup.Display(Bloop.Game.Data.m_shop, true);
            shop.m_startIndex = 0;
            shop.m_focusOnPack = false;
            shop.m_displayGift = false;
        }
        

    }
    public void RetryAd()
    {
        AdSystem.DisplayAdVideo(this);
    }
    public void HandleEvent(VideoAdCompleteEvent p_event)
    {

        // The sender check ignores ad completions requested by other objects, and an ad that was
        // not completed grants no retry.
        if (p_event.m_sender == this && p_event.m_complete)
        {
            _retryUsed = true;
            NotificationSystem.Publish(new WatchAdEvent(AdType.HookRetry));
            Reset();
        }
    }
    public void RetryFree()
    {
        _retryUsed = true;
        NotificationSystem.Publish(new RetryMinigameFreeEvent());
        // A free retry switches to the double hook sprites. Update passes _freeRetry on to the
        // Reset that follows an empty dive, so the double hook stays in place.
        Reset(true);
    }
    public void Reset(bool p_freeRetry = false)
    {
        // Popup.count is raised only while the retry popup is showing, so it is lowered only in
        // that case.
        if (m_retry.activeSelf)
        {
            Popup.count--;
        }
        BlurSystem.BlurStop();
        _freeRetry = p_freeRetry;
        m_menu.SetActive(true);
        if (_popup != null)
        {
            Popup.ClosePopup(_popup.transform, true);
        }

        // Caught skins are destroyed and dropped from m_skins, which takes them out of the list
        // that CheckSnap scans.
        if (_skinCatched != null)
        {
            for (int i = m_skins.Count - 1; i >= 0; i--)
            {
                MinigameSkin skinToCheck = m_skins[i];
                if (skinToCheck.m_catched)
                {
                    Destroy(skinToCheck.gameObject);
                    m_skins.Remove(skinToCheck);
                }
            }
        }

        // The hook returns to the height where the dive began, and a _hookCoef of 1 restarts the
        // swing toward +x.
        _pos = m_hook.position;
        _pos.y = _hookDiveOriginY;
        m_hook.position = _pos;

        _diving = false;
        _skinCatched = null;
        _snapped = false;
        _hookCoef = 1f;
        m_retry.SetActive(false);
        m_menu.SetActive(true);
        _catch = false;

        if (m_animatorHook != null)
        {
            m_animatorHook.SetBool("Blink", true);
        }

        if (m_hookIcon != null)
        {
            m_hookIcon.sprite = _freeRetry ? Bloop.Game.Data.m_hookIconDouble : Bloop.Game.Data.m_hookIconNormal;
        }

        if (m_hookSpriteRenderer != null)
        {
            m_hookSpriteRenderer.sprite = _freeRetry ? Bloop.Game.Data.m_hookDouble : Bloop.Game.Data.m_hookNormal;
        }
        
    }
    public void Pay()
    {
        if (Bloop.Game.User.m_currency >= Bloop.Game.Data.m_priceMinigame)
        {
            // During this one-second delay, TriggerDive and the horizontal swing are both blocked.
            _displayDelay = 1f;
            Bloop.Game.User.m_minigameCount++;
            m_hook.gameObject.SetActive(true);
            m_animatorHook.CrossFade("Display", 0f, 0, 0f);
            Bloop.Game.User.m_currency -= Bloop.Game.Data.m_priceMinigame;

            if (m_animatorHook != null)
            {
                m_animatorHook.SetBool("Blink", true);
            }

            NotificationSystem.Publish(new MinigameStartEvent());
            NotificationSystem.Publish(new CurrencyUpdateEvent());
        }
    }
    public void TriggerDive()
    {
        // The current height is saved as the dive origin, and both the depth limit and the return
        // check measure from it.
        if (!_diving && _displayDelay <= 0)
        {
            _hookDiveOriginY = m_hook.position.y;
            _diving = true;
            _hookCoef = -1f;
            if (m_animatorHook != null)
            {
                m_animatorHook.SetBool("Blink", false);
            }
            AudioSystem.PlaySFXLoop("HookMovingDown", m_hookSound);
        }
    }
    private void CheckSnap()
    {
        // The search stops at the first skin within 2.5 units of any snap point. The !_snapped
        // test ends the outer loop after the inner break, so a dive catches at most one skin.
        for (int i = 0; i < m_skins.Count && !_snapped; i++)
        {
            MinigameSkin skin = m_skins[i];
            for (int j = 0; j < m_hookSnap.Count; j++)
            {
                Transform snap = m_hookSnap[j];
                float distance = Vector3.Distance(skin.m_transform.position, snap.position);
                if (distance <= 2.5f)
                {
                    AudioSystem.PlaySFX("HookCatching");
                    _skinCatched = skin.m_setting;
                    _snapped = true;
                    skin.Catch(snap);
                    break;
                }
            }
        }
    }
    private void NewSkin()
    {
        m_menu.SetActive(false);
        // _popup prevents a second reward popup from being opened.
        if (_popup == null)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            AudioSystem.PlaySFX("SkinUnlock");
            _popup = Popup.Display(m_popupNewSkin, true);
            _popup.GetComponent<Canvas>().worldCamera = Camera.main;
            _popup.GetComponent<SkinSelection>().SetSetting(_skinCatched);
            _popup.GetComponent<SkinSettingDisplay>().SetSetting(_skinCatched);

            // An owned skin is only displayed. A new one is added, marked as newest and announced.
            if (!Bloop.Game.User.m_skins.Contains(_skinCatched.m_id))
            {
                Bloop.Game.User.m_newSkin = _skinCatched.m_id;
                Bloop.Game.User.m_skins.Add(_skinCatched.m_id);
                NotificationSystem.Publish(new NewSkinEvent(Availability.MiniGame, _skinCatched.m_id));
            }
        }
    }
    private void Update()
    {
        if (_displayDelay > 0)
        {
            _displayDelay -= Time.deltaTime;
        }

        if (m_retry.activeInHierarchy && _retryTimer > 0f)
        {
            _retryTimer -= Time.deltaTime;
            if (_retryTimer <= 0f)
            {
                CloseRetry();
            }
            // The counter shows (int)(1 + timer): 8.4 s left displays 9, and 0.3 s displays 1.
            m_retryCounter.text = ((int)(1f + _retryTimer)).ToString();
        }

        if (_diving)
        {
            if (m_hookButtonDisplay != null)
            {
                m_hookButtonDisplay.SetEnable(false);
            }
            float speed = m_hookSpeedY;

            if (_snapped)
            {
                // A hook that has snapped a skin rises at twice the diving speed.
                speed *= 2f;
            }
            _pos = m_hook.position;
            _pos.y += _hookCoef * Time.deltaTime * speed;
            m_hook.position = _pos;

            if (!_snapped)
            {
                CheckSnap();
            }

            // The hook turns upward on a snap or on reaching origin + _hookDive, but only while it
            // is still descending. The rising phase ends when it is back at the origin.
            if ((_snapped || m_hook.position.y <= _hookDiveOriginY + _hookDive) && _hookCoef < 0)
            {
                _hookCoef = 1;
                if (m_hookSound != null)
                {
                    AudioSystem.PlaySFXLoop("HookMovingUp", Instance.m_hookSound);
                }
            }
            else if (m_hook.position.y >= _hookDiveOriginY && _hookCoef > 0)
            {
                if (m_hookSound != null)
                {
                    m_hookSound.Stop();
                }
                if (_skinCatched != null)
                {
                    // _diving stays true at the top until Reset, so this branch repeats every
                    // frame, and _catch lets SkinReward run only once.
                    if (!_catch)
                    {
                        _catch = true;
                        SkinReward();
                    }
                }
                else
                {
                    // A dive that caught nothing resets at once, keeping the current free-retry
                    // state.
                    Reset(_freeRetry);
                }
            }
        }

        else if (_displayDelay <= 0)
        {
            if (m_hookButtonDisplay != null)
            {
                m_hookButtonDisplay.SetEnable(true);
            }
            _pos = m_hook.position;
            _pos.x += _hookCoef * Time.deltaTime * m_hookSpeedX;
            m_hook.position = _pos;

            // && binds tighter than ||, so the direction flips only when the hook is past ±15 and
            // still heading outward. An overshoot therefore cannot flip it back and forth.
            if (m_hook.position.x >= 15 && _hookCoef > 0 || m_hook.position.x <= -15 && _hookCoef < 0)
            {
                _hookCoef *= -1;
            }
        }
    }
    private void SkinReward()
    {
        // Owning skin id 34 shows the free retry button instead of the paid and ad buttons, and
        // suppresses the retry ad event.
        bool paid = Bloop.Game.User.m_skins.Contains(34);
        bool ad = AdSystem.IsReadyAdVideo();

        bool newSkin = !Bloop.Game.User.m_skins.Contains(_skinCatched.m_id);
        // Nothing in this class clears _retryUsed, so after the first retry every catch goes to
        // NewSkin, owned or not.
        if (newSkin || _retryUsed)
        {
            NewSkin();
        }
        else
        {
            
            Bloop.Game.User.m_minigameFailCount++;
            // The popup setup runs once per opening, while the button states below are refreshed
            // on every call.
            if (!m_retry.activeSelf)
            {
                _retryTimer = 9f;
                Popup.count++;
                BlurSystem.BlurScreen(BlurMode.Normal);
                m_retry.SetActive(true);
                m_menu.SetActive(false);

                if(!paid && ad)
                {
                    NotificationSystem.Publish(new DisplayAdEvent(AdType.HookRetry));
                }
            }

            m_retryFree.SetActive(paid);
            m_retryButtons.SetActive(!paid);
            if (m_retryAdButtonDisplay != null)
            {
                m_retryAdButtonDisplay.SetEnable(ad);
            }
        }
    }
}
