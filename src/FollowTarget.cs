using UnityEngine;

public class FollowTarget : MonoBehaviour {
	private Transform _transform;
	public Transform m_target;
	public bool m_ignoreZ; // Set it to true to ignore the z coordinate

	private Vector3 _pos;

	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	public void SetTarget(Transform p_target) {
		m_target = p_target;
	}
	// Update is called once per frame
	void Update () {
		// Without a target the object stays put.
		if(m_target!=null) {
			if(m_ignoreZ) {
				_pos = m_target.position;
				// Keeps its own depth; only x and y follow the target.
				_pos.z = _transform.position.z;
				_transform.position = _pos;
			}
			else {
				_transform.position = m_target.position;
			}
		}
	}
}
