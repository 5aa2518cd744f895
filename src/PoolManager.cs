/*
 * Pools are keyed by prefab, and _prefabs records which prefab each copy came from. Release
 * therefore accepts only copies made by Create, through WarmPool or Get; any other object throws
 * KeyNotFoundException at the lookup. Get reuses the most recently released copy and returns it
 * still inactive, so the caller must activate it, as LevelGenerator does.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inactive copies of prefabs, made ahead and given back for reuse.
/// </summary>
public static class PoolManager
{
    static Dictionary<GameObject, List<GameObject>> _pools = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> _prefabs = new Dictionary<GameObject, GameObject>();

    /// <summary>p_keep keeps the copies across scene loads.</summary>
    public static void WarmPool(GameObject p_prefab, int p_count, bool p_keep)
    {
        for (int i = 0; i < p_count; i++)
        {
            GameObject copy = Create(p_prefab);
            if (p_keep)
            {
                Object.DontDestroyOnLoad(copy);
            }
            // Deactivates the new copy and files it under its prefab, so a warmed pool starts with
            // p_count inactive copies.
            Release(copy);
        }
    }

    static GameObject Create(GameObject p_prefab)
    {
        GameObject copy = Object.Instantiate(p_prefab);
        _prefabs[copy] = p_prefab;
        return copy;
    }

    /// <summary>A pooled copy, or a new one when none is left.</summary>
    public static GameObject Get(GameObject p_prefab)
    {
        List<GameObject> pool;
        if (_pools.TryGetValue(p_prefab, out pool))
        {
            // Copies destroyed while pooled compare equal to null and are purged here before one
            // is picked.
            pool.RemoveAll(g => g == null);
            if (pool.Count > 0)
            {
                GameObject copy = pool[pool.Count - 1];
                pool.RemoveAt(pool.Count - 1);
                return copy;
            }
        }
        return Create(p_prefab);
    }

    public static void Release(GameObject p_copy)
    {
        p_copy.SetActive(false);
        GameObject prefab = _prefabs[p_copy];
        if (!_pools.ContainsKey(prefab))
        {
            _pools[prefab] = new List<GameObject>();
        }
        _pools[prefab].Add(p_copy);
    }
}
