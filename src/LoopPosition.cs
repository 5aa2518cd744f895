/*
 * The registries are static, so each LoopPosition instance's Update wraps every registered
 * transform using its own m_halfSize. Destroyed transforms are dropped before each pass, inactive
 * ones are left where they are, and z is never changed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps registered objects within a square around the camera: one that leaves it comes back on the
/// opposite side, and a boid's trail is cleared when it jumps.
/// </summary>
public class LoopPosition : MonoBehaviour
{
    static List<Transform> _transforms = new List<Transform>();
    static Dictionary<Transform, BoidFlocking> _boids = new Dictionary<Transform, BoidFlocking>();

    public float m_halfSize = 40f;

    public static void Add(Transform p_transform)
    {
        if (!_transforms.Contains(p_transform))
        {
            _transforms.Add(p_transform);
        }
    }

    public static void AddBoid(Transform p_transform, BoidFlocking p_boid)
    {
        _boids[p_transform] = p_boid;
    }

    /// <summary>
    /// Maps a value into [center - half, center + half): with center 0 and half 40, a value of 45
    /// gives -40 + Repeat(85, 80) = -35.
    /// </summary>
    static float Loop(float p_value, float p_center, float p_halfSize)
    {
        return p_center - p_halfSize + Mathf.Repeat(p_value - p_center + p_halfSize, 2 * p_halfSize);
    }

    void Update()
    {
        Vector3 center = Camera.main.transform.position;
        _transforms.RemoveAll(t => t == null);
        foreach (Transform t in _transforms)
        {
            Vector3 pos = t.position;
            // Wraps only when an axis is strictly more than m_halfSize from the camera, so a point
            // exactly on the edge stays.
            if (t.gameObject.activeInHierarchy && (Mathf.Abs(pos.x - center.x) > m_halfSize || Mathf.Abs(pos.y - center.y) > m_halfSize))
            {
                t.position = new Vector3(Loop(pos.x, center.x, m_halfSize), Loop(pos.y, center.y, m_halfSize), pos.z);
                BoidFlocking boid;
                if (_boids.TryGetValue(t, out boid) && boid.m_trail != null)
                {
                    boid.m_trail.Clear();
                }
            }
        }
    }
}
