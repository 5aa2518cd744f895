using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One fish: steers by its controller's coefficients each frame, and a hunter eats the player's
/// fish that it touches.
/// </summary>
public class BoidFlocking : MonoBehaviour
{
    /// <summary>Live boids of every flock.</summary>
    public static List<BoidFlocking> AllBoids = new List<BoidFlocking>();

    /// <summary>Distance at which a hunter eats a player's fish.</summary>
    public const float EatDistance = 1.5f;

    public Transform m_transform;
    public Rigidbody2D m_rigidbody;
    public TrailRenderer m_trail;
    internal BoidController controller;
    internal SkinSetting setting;
    internal Vector2 _separation;
    internal bool m_hasTarget;
    private float _wanderAngle;

    /// <summary>Free fish: in a flock that is neither the player's nor a hunter's.</summary>
    public bool CanCapture { get { return controller != null && !controller.m_isPlayer && controller.m_target == null; } }

    void Awake()
    {
        m_transform = transform;
    }

    public void SetSetting(SkinSetting p_setting)
    {
        setting = p_setting;
        if (!AllBoids.Contains(this))
        {
            AllBoids.Add(this);
        }
    }

    /// <summary>Leaves its flock and goes back to the pool.</summary>
    public void DestroyBoid()
    {
        if (controller != null)
        {
            controller.RemoveBoid(this);
        }
        PoolManager.Release(gameObject);
    }

    void OnDestroy()
    {
        AllBoids.Remove(this);
    }

    void Update()
    {
        BoidController c = controller;
        if (c == null)
        {
            return;
        }
        Vector2 velocity = m_rigidbody.velocity;
        // Wander: a point on a circle ahead, its angle drifting at random.
        _wanderAngle += Random.Range(-c.randomizeAngleChange, c.randomizeAngleChange);
        Vector2 steer = (velocity.normalized * c.randomizeCircleDistance + new Vector2(Mathf.Cos(_wanderAngle * Mathf.Deg2Rad), Mathf.Sin(_wanderAngle * Mathf.Deg2Rad)) * c.randomizeCircleRadius) * c.coefRandomize;
        if (c.m_isPlayer)
        {
            steer += (Vector2)(c.flockCenter - m_transform.localPosition) * c.coefCenter;
            steer += ((Vector2)c.flockVelocity - velocity) * c.coefVelocity;
            steer += _separation * c.coefSeparation;
            steer += ((Vector2)c.m_directionVector - velocity) * c.coefDirection;
        }
        m_hasTarget = c.m_target != null && Vector3.Distance(c.m_target.position, m_transform.position) < c.threasholdTarget;
        if (m_hasTarget)
        {
            steer += (Vector2)(c.m_target.position - m_transform.position) * c.coefTarget;
            Eat();
        }
        velocity += steer * Time.deltaTime;
        if (velocity.magnitude > c.Speed)
        {
            velocity = velocity.normalized * c.Speed;
        }
        m_rigidbody.velocity = velocity;
    }

    void Eat()
    {
        BoidController player = BoidController.m_playerBoidController;
        for (int i = player.m_boids.Count - 1; i >= 0; i--)
        {
            BoidFlocking victim = player.m_boids[i];
            if (Vector3.Distance(victim.m_transform.position, m_transform.position) < EatDistance)
            {
                NotificationSystem.Publish(new KillBoidEvent(this, victim, true));
                GetComponent<BoidAnimation>().EatAnimation();
                victim.DestroyBoid();
                return;
            }
        }
    }
}
