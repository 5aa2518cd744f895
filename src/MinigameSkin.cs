/*
 * Awake picks a random speed and direction. Update then moves the skin along x, or, once Catch has
 * run, copies the snap's position every frame.
 */
using UnityEngine;

/// <summary>
/// A skin in the claw machine: swims sideways, turning at the edges, until the hook holds it.
/// </summary>
public class MinigameSkin : MonoBehaviour
{
    public Transform m_transform;
    public SkinSetting m_setting;
    public bool m_catched;

    private Transform _snap;
    private float _speed;

    void Awake()
    {
        m_transform = transform;
        // Random.Range(0, 2) gives 0 or 1, so the sign is -1 or 1.
        _speed = Random.Range(MinigameSystem.MinigameItemSpeedMin, MinigameSystem.MinigameItemSpeedMax) * (Random.Range(0, 2) * 2 - 1);
    }

    public void SetSetting(SkinSetting p_setting)
    {
        m_setting = p_setting;
    }

    public void Catch(Transform p_snap)
    {
        m_catched = true;
        _snap = p_snap;
    }

    void Update()
    {
        if (m_catched)
        {
            m_transform.position = _snap.position;
            return;
        }
        Vector3 pos = m_transform.position;
        pos.x += _speed * Time.deltaTime;
        m_transform.position = pos;
        // Turns back only while heading outward, so a skin past an edge for one frame does not
        // flip back and forth.
        if (pos.x >= 15 && _speed > 0 || pos.x <= -15 && _speed < 0)
        {
            _speed *= -1;
        }
    }
}
