/*
 * Tints a material's top and bottom colours each frame by sampling a gradient at two points that
 * drift through it over a 120-unit cycle of game time. Start takes the gradient and offset from
 * the active game skin when one is set. Shark mode replaces both sampled colours with fixed ones.
 */
using UnityEngine;

public class GradientBackground : MonoBehaviour {
	public Material m_material;
	public Gradient m_gradient;
	public float m_delta = 0.2f;
	private Gradient _currentGradient;
	private float _topOffset;
	private float _botOffset;
	public Color m_sharkModeTop;
	public Color m_sharkModeBot;

	/*********************************************
	 * Initialize
	 * *******************************************/

	private void Start() {
		_currentGradient = m_gradient;
		if (GameController.Skin.m_gameSkin != null) {
			_currentGradient = GameController.Skin.m_gameSkin.m_gradient;
			m_delta = GameController.Skin.m_gameSkin.m_gradientDelta;
		}
	}

	/*********************************************
	 * Makes the gradient move slowly 
	 * *******************************************/
	 
	private void Update() {
		// Maps game time into 0..1 once per cycle; e.g. time 150 gives 30/120 = 0.25.
		float l_position = Mathf.Repeat(GameController.CurrentTime, 120) / 120;
		
		_topOffset = Mathf.Repeat(l_position, 1);
		// Bottom sample leads by m_delta and wraps, so 0.9 + 0.2 becomes 0.1.
		_botOffset = Mathf.Repeat(l_position + m_delta, 1);
		
		Color l_colorBot = _currentGradient.Evaluate(_botOffset);
		Color l_colorTop = _currentGradient.Evaluate(_topOffset);
		if (GameController.SharkMode) {
			l_colorTop = m_sharkModeTop;
			l_colorBot = m_sharkModeBot;
		}
		m_material.SetColor("_TopColor", l_colorTop);
		m_material.SetColor("_BottomColor", l_colorBot);
	}
}
