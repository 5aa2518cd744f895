using UnityEngine;

public static class LevelGenerator
{
    /// <summary>An active copy of the prefab, taken from its pool when p_pooled.</summary>
    public static Transform GenerateElement(GameObject p_prefab, bool p_pooled)
    {
        GameObject element = p_pooled ? PoolManager.Get(p_prefab) : Object.Instantiate(p_prefab);
        element.SetActive(true);
        return element.transform;
    }
}
