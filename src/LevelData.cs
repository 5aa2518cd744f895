/*
 * Serializable settings for one level; new-fish rate defaults to 5.
 */
using UnityEngine;

[System.Serializable]
public class LevelData {
	public int m_price;
	public bool m_replace;
	public GameObject m_prefab;
	public string m_description;
	public float m_newFishRate = 5;
}
