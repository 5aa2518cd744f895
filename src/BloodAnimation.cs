/*
 * On kill events flagged as the player's, jolts the main camera and instantly plays the blood
 * animation.
 */
using UnityEngine;

public class BloodAnimation : MonoBehaviour
{
    public Animator m_animator;

    private Transform cam;


    private void Start()
    {
        cam = Camera.main.transform;
        NotificationSystem.Subscribe(this);
    }

    public void HandleEvent(KillBoidEvent p_event)
    {
        if (p_event.m_isPlayer)
        {
            // Adds to the current position rather than replacing it.
            cam.position += new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f));
            m_animator.CrossFade("Blood", 0f);
        }
    }
}
