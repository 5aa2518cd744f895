/*
 * Mirrors a boid's flocking state and the game's shark-mode flags onto its animator each frame,
 * starts an ambient sound loop on Start, and plays the eat sound and animation when asked.
 */
using UnityEngine;

public class BoidAnimation : MonoBehaviour
{
	public Animator m_animator;
	public BoidFlocking m_boid;
	public bool m_updateTarget;
	public AudioSource m_audioSource;
	public string m_audioKey;
	public AudioSource m_audioSourceAmb;
	public string m_audioKeyAmb;


	void Start()
	{
		AudioSystem.PlaySFXLoop(m_audioKeyAmb, m_audioSourceAmb);
	}

	void Update()
	{
		if (m_updateTarget)
		{
			m_animator.SetBool("hasTarget", m_boid.m_hasTarget && !GameController.SharkMode);
		}
		// For setting id 91 only, blink is on while the shark-mode timer is strictly between 0 and
		// 2.
		if (m_boid.setting.m_id == 91)
		{
			m_animator.SetBool("blink", GameController.SharkModeTimer > 0 && GameController.SharkModeTimer < 2);
		}
	}

	public void EatAnimation()
	{
		if (!GameController.IsGameOver)
		{
			AudioSystem.PlaySFX(m_audioKey, m_audioSource, false);
		}
		m_animator.CrossFade("Eat", 0f);
	}
}
