using System;
using UnityEngine;

/// <summary>
/// The background a skin brings to the game scene.
/// </summary>
[Serializable]
public class GameSkin
{
    public Gradient m_gradient;
    public float m_gradientDelta;
}
