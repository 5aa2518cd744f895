/*
 * Plain event payload holding the Transform passed to its constructor.
 */
using UnityEngine;

public class GenerateCollectableEvent {
	public Transform m_transform;

	/*********************************************
	 * Constructor
	 * *******************************************/

	public GenerateCollectableEvent(Transform p_transform) {
		m_transform = p_transform;
	}
}
