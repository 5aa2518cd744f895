/*
 * Shows a sliding banner that holds either a text message with an optional success or fail icon,
 * or the current mission. The static Display calls do nothing until Start has stored the instance.
 * Each call picks the content, sets a visible target and a countdown. Update eases the position
 * and alpha toward those targets, and when the countdown ends it swaps in hidden targets.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoBar : MonoBehaviour
{
    private static InfoBar Instance;

    public CanvasGroup m_canvasGroup;
    public GameObject m_rootMessage;
    public GameObject m_rootMission;
    public MissionDataDisplay m_missionDisplay;
    public Animator m_animator;
    public Text m_text;
    public GameObject m_success;
    public GameObject m_fail;

    private float _yTarget;
    private float _time;
    private float _alphaTarget;
    private RectTransform _transform;
    private Vector2 _pos;
    private InfoType _type;

    // Use this for initialization
    void Start () {
        Debug.Log(Screen.safeArea);
        Instance = this;
        _transform = GetComponent<RectTransform>();
	}

    public static void DisplayMessage(string p_message, InfoIcon p_info = InfoIcon.None)
    {
        if (Instance != null)
        {
            Instance.m_rootMission.SetActive(false);
            Instance.m_rootMessage.SetActive(true);
            Instance.m_text.text = p_message;
            if (Instance.m_success != null)
            {
                Instance.m_success.SetActive(p_info == InfoIcon.Success);
            }
            if (Instance.m_fail != null)
            {
                Instance.m_fail.SetActive(p_info == InfoIcon.Fail);
            }

            // The bar is snapped to its hidden height (80 here, 128 for missions) only when the
            // content type changes. A repeated message therefore refreshes its text and timer
            // without restarting the slide-in.
            if (Instance._type != InfoType.Message)
            {
                Instance._type = InfoType.Message;
                Instance._pos = Instance._transform.anchoredPosition;
                Instance._pos.y = 80;
                Instance._transform.anchoredPosition = Instance._pos;
            }

            Instance._time = 3f;
            Instance._yTarget = 0f;
            Instance._alphaTarget = 1f;
        }
    }

    public static void DisplayMission(float p_time = 2f)
    {
        if (Instance != null)
        {
            Instance.m_rootMission.SetActive(true);
            Instance.m_rootMessage.SetActive(false);
            Instance.m_missionDisplay.SetMission(Bloop.Game.User.MissionCurrent);

            if (Instance._type != InfoType.Mission)
            {
                Instance._type = InfoType.Mission;
                Instance._pos = Instance._transform.anchoredPosition;
                Instance._pos.y = 128;
                Instance._transform.anchoredPosition = Instance._pos;
            }

            Instance._time = p_time;
            Instance._yTarget = 0f;
            Instance._alphaTarget = 1f;
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if (_time > 0)
        {
            _pos = _transform.anchoredPosition;
            // This is exponential easing. At 60 fps the factor is 5 × 0.0167 ≈ 0.083, so a bar
            // starting at y 80 lands near 73.3 after the first frame.
            _pos.y = Mathf.Lerp(_pos.y, _yTarget, 5f * Time.deltaTime);
            m_canvasGroup.alpha = Mathf.Lerp(m_canvasGroup.alpha, _alphaTarget, 5f * Time.deltaTime);
            _transform.anchoredPosition = _pos;

            _time -= Time.deltaTime;
            if (_time <= 0f)
            {
                // The timer is rewound rather than stopped, so this block keeps running and easing
                // toward the hidden targets until a Display call sets visible ones again.
                _time = 3f;
                _yTarget = _type == InfoType.Mission ? 128f : 80f;
                _alphaTarget = 0f;
     
            }
        }
	}
}
