/*
 * Payload holding a source boid, a target boid and a player flag, set once in the constructor.
 */
using UnityEngine;

public class KillBoidEvent {
	public BoidFlocking m_boid;
	public BoidFlocking m_source;
	public bool m_isPlayer;

	public KillBoidEvent(BoidFlocking p_source, BoidFlocking p_boid, bool p_isPlayer) {
		m_source = p_source;
		m_boid = p_boid;
		m_isPlayer = p_isPlayer;
	}
}
