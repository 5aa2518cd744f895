/*
 * Destroys its game object m_delay seconds after Start runs.
 */
using UnityEngine;

public class DestroyAfterDelay : MonoBehaviour 
{
	public float m_delay;
	void Start () {
		Destroy(gameObject, m_delay);
	}
}
