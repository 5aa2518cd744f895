/*
 * Manages one flock of boids. It spawns boids from pooled prefabs, and for the player's flock it
 * recomputes the mean position, mean velocity and per-boid separation each frame, then pulls
 * capturable boids from other flocks into its own. The player controller registers itself
 * statically in Awake and warms its pools in Start before generating the first flock.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Notification payload published when the player flock takes over a boid.
/// </summary>
public class CaptureEvent
{
	public BoidFlocking m_boid;

	public CaptureEvent(BoidFlocking p_boid)
	{
		m_boid = p_boid;
	}
}


public class BoidController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake by any controller flagged as player; the last one to wake wins.
	/// </summary>
	public static BoidController m_playerBoidController;

	public SkinSetting m_defaultBoidSetting;

	public bool m_isPlayer;

	public int m_defaultFlockSize = 20;
	public float coefCenter =1;
	public float coefTarget = 1;
	public float coefVelocity = 1;
	public float coefRandomize = 1;
	public float coefSeparation = 1;
	public float threasholdTarget = 1;
	public float threasholdSeparation = 1;
	[Space]
	public float coefDirection;
	[Space]
	internal Vector3 m_directionVector;

	public Transform m_target;
	private Transform _transform;

	internal Vector3 flockCenter;
	internal Vector3 flockVelocity;

	public float m_maxVelocity = 30;

	[Space]
	public float randomizeAngleChange = 10;
	public float randomizeCircleDistance = 1;
	public float randomizeCircleRadius = 1;

	public float Speed
	{
		get
		{
			// Shark mode doubles only the player's speed; otherwise the global coefficient
			// applies, e.g. 1.5 × 30 gives 45.
			float r = (GameController.SharkMode && m_isPlayer) ? 2 : GameController.SpeedCoef;
			return r * m_maxVelocity;
		}
	}

	internal List<BoidFlocking> m_boids = new List<BoidFlocking>();

	public void Awake()
	{
		_transform = transform;
		if (m_isPlayer)
		{
			m_playerBoidController = this;
		}
	}


	void Start()
	{
		NotificationSystem.Subscribe(this);

		if (m_isPlayer)
		{
			PoolManager.WarmPool(Bloop.Game.Data.m_feedbackCapture, 4, false);
			PoolManager.WarmPool(Bloop.Game.Data.m_blood, 4, false);
			PoolManager.WarmPool(Bloop.Game.Data.m_feedbackCollect, 8, false);
			PoolManager.WarmPool(m_defaultBoidSetting.m_prefab, 16, false);
			Generate(m_defaultFlockSize, GameController.Skin);

		}
		else if (m_defaultBoidSetting != null)
		{
			PoolManager.WarmPool(m_defaultBoidSetting.m_prefab, m_defaultFlockSize, false);
		}
	}

	public void RemoveAll()
	{
		// Backward iteration stays valid if DestroyBoid removes entries from this list.
		for (int i = m_boids.Count - 1; i >= 0; i--)
		{
			BoidFlocking boid = m_boids[i];
			boid.DestroyBoid();
		}
	}

	public void HandleEvent(GameOverEvent p_event)
	{
		m_target = null;
	}

	public void Generate(int p_count, SkinSetting p_setting)
	{
		for (int i = 0; i < p_count; i++)
		{
			var element = LevelGenerator.GenerateElement(p_setting.m_prefab, true);
			var boid = element.GetComponent<BoidFlocking>();
			boid.m_rigidbody = element.GetComponent<Rigidbody2D>();
			boid.SetSetting(p_setting);
			element.parent = _transform;
			// Player boids appear within one unit of the flock center; others get a random
			// direction scaled by Speed.
			if (m_isPlayer)
			{
				boid.m_transform.localPosition = flockCenter + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f);
			}
			else
			{
				boid.m_rigidbody.velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * Speed;
			}
			boid.controller = this;
			m_boids.Add(boid);
			NotificationSystem.Publish(new GenerateBoidEvent(boid));
			// Only non-player boids go to LoopPosition; those with a trail are also registered as
			// boids.
			if (!m_isPlayer)
			{
				LoopPosition.Add(boid.m_transform);
				if (boid.m_trail != null)
				{
					LoopPosition.AddBoid(boid.m_transform, boid);
				}
			}
		}
	}

	public void RemoveBoid(BoidFlocking p_boid)
	{
		// Only unlinks the boid from this flock and the shared list; the object is not destroyed.
		p_boid.controller = null;
		m_boids.Remove(p_boid);
		BoidFlocking.AllBoids.Remove(p_boid);
	}

	void Update()
	{
		if (m_isPlayer && m_boids.Count > 0)
		{
			// Sums include only boids with a rigidbody, but both averages divide by the full
			// count.
			flockCenter = Vector3.zero;
			flockVelocity = Vector3.zero;

			for (int i = 0; i < m_boids.Count; i++)
			{
				var boid = m_boids[i];
				if (boid.m_rigidbody != null)
				{
					flockCenter += boid.m_transform.localPosition;
					flockVelocity.x += boid.m_rigidbody.velocity.x;
					flockVelocity.y += boid.m_rigidbody.velocity.y;

					int n = 0;
					boid._separation = Vector2.zero;

					// Separation is the mean offset to neighbours nearer than
					// threasholdSeparation, negated to point away; one neighbour at (+0.5, 0)
					// gives (-0.5, 0), and none leaves zero.
					if (coefSeparation > 0f)
					{
						for (int nI = 0; nI < m_boids.Count; nI++)
						{
							if (i != nI)
							{
								var boid2 = m_boids[nI];
								var d = Vector3.Distance(boid.m_transform.position, boid2.m_transform.position);
								if (d < threasholdSeparation)
								{
									boid._separation.x += boid2.m_transform.position.x - boid.m_transform.position.x;
									boid._separation.y += boid2.m_transform.position.y - boid.m_transform.position.y;

									n++;
								}
							}
						}

						boid._separation *= -1;
						if (n > 0)
						{
							boid._separation /= n;
						}
					}
				}

			}

			flockCenter /= m_boids.Count;
			flockVelocity /= m_boids.Count;

			if (GameController.Skin.m_canCapture)
			{
				SearchCapture();
			}
		}
	}
	void SearchCapture()
	{
		for (int i = 0; i < BoidFlocking.AllBoids.Count; i++)
		{
			var boid = BoidFlocking.AllBoids[i];
			if (boid.CanCapture && !m_boids.Contains(boid))
			{
				float d = Vector3.Distance(boid.m_transform.position, flockCenter);
				// The capture radius is the flock size clamped to 10–15: 4 boids give 10 units, 12
				// give 12, 30 give 15.
				if (d < Mathf.Clamp(m_boids.Count, 10, 15))
				{
					// The old controller's list is edited directly rather than through RemoveBoid,
					// so the boid stays in AllBoids.
					boid.controller.m_boids.Remove(boid);
					boid.controller = this;
					boid.m_transform.SetParent(_transform);
					m_boids.Add(boid);
					NotificationSystem.Publish(new CaptureEvent(boid));
				}
			}
		}
	}
}
