/*
 * Steers a boid controller from two hold-to-turn buttons. While a button is held, the heading
 * angle turns at a fixed rate scaled by game speed. Every frame the heading is written to the
 * controller as a vector whose length is the controller's speed. Pointer down and up calls track
 * which side is held, so releasing one button falls back to the other, and the button sprites show
 * the active side. Both buttons are hidden on game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeftRightMove : MonoBehaviour {
	private float _directionCoef;
	/// <summary>
	/// Static, so it is shared by all instances and Reset never clears it; kept in degrees within
	/// 0..360.
	/// </summary>
	public static float _currentAngle = 0;
	public BoidController m_boidController;
	private bool _touchRight;
	private bool _touchLeft;
	public Sprite _active;
	public Sprite _inactive;
	public Image m_leftButton;
	public Image m_rightButton;

	public float m_angularSpeed = 150.0f;

	/*******************************************************
	 * Setup
	 * *****************************************************/

	private void Start() {
		NotificationSystem.Subscribe(this);
		Reset();
	}

	/*******************************************************
	 * Hides buttons on game over.
	 * *****************************************************/
	 
	public void HandleEvent(GameOverEvent p_event) {
		m_leftButton .gameObject.SetActive(false);
		m_rightButton.gameObject.SetActive(false);
	}
	
	/*******************************************************
	 * Rotates fish if touch is down.
	 * *****************************************************/
	 
	public void Update() {
		UpdatePos(Time.deltaTime);
	}
	
	/*******************************************************
	 * Rotates fish if touch is down.
	 * *****************************************************/

	public void UpdatePos(float p_delta) {
		if (_directionCoef != 0) {
			// Clockwise (coef 1) lowers the angle; e.g. 150 deg/s over 0.1 s at speed coef 1 turns
			// 15 degrees.
			_currentAngle -= _directionCoef * m_angularSpeed * p_delta * GameController.SpeedCoef;
			// C# % keeps the sign, so -15 % 360 stays -15 and needs 360 added to give 345.
			_currentAngle %= 360;
			if (_currentAngle < 0) {
				_currentAngle += 360;
			}
		}
		// Rebuilt every frame even without turning, so changes to the controller's speed take
		// effect.
		m_boidController.m_directionVector = new Vector3(
			Mathf.Cos(_currentAngle * Mathf.Deg2Rad) * m_boidController.Speed, 
			Mathf.Sin(_currentAngle * Mathf.Deg2Rad) * m_boidController.Speed,
		0);
	}
	
	/*******************************************************
	 * Make sure button is reset properly
	 * *****************************************************/
	 
	private void Reset() {
		_directionCoef = 0;
		m_leftButton .sprite = _inactive;
		m_rightButton.sprite = _inactive;
	}
	
	/*******************************************************
	 * Updates the sign of the angular speed
	 * *****************************************************/
	 
	private void UpdateCoef(bool p_clockwise) {
		if (p_clockwise) {
			_directionCoef = 1;
			m_leftButton.sprite = _inactive;
			m_rightButton.sprite = _active;
		} else {
			_directionCoef = -1;
			m_leftButton.sprite = _active;
			m_rightButton.sprite = _inactive;
		}
	}

	/*******************************************************
	 * Can be called from the UI.
	 * *****************************************************/

	public void OnPointerDown(bool p_clockwise) {
		if (p_clockwise) {
			_touchRight = true;
		} else {
			_touchLeft = true;
		}
		UpdateCoef(p_clockwise);
	}
	
	/*******************************************************
	 * Can be called from the UI.
	 * *****************************************************/
	 
	public void OnPointerUp(bool p_clockwise) {
		if (p_clockwise) {
			_touchRight = false;
		} else {
			_touchLeft = false;
		}
		// If the other button is still held, steering switches to it instead of stopping.
		if (_touchRight) {
			UpdateCoef(true);
		} else if (_touchLeft) {
			UpdateCoef(false);
		} else {
			Reset();
		}
	}
}
