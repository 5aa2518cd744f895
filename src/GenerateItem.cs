using UnityEngine;

/// <summary>
/// The reward effect: copies of m_prefab at this object that last m_lifeTime seconds.
/// </summary>
public class GenerateItem : MonoBehaviour
{
    public GameObject m_prefab;
    public int m_count = 5;
    public float m_lifeTime = 1f;

    public void Generate()
    {
        for (int i = 0; i < m_count; i++)
        {
            GameObject item = Instantiate(m_prefab);
            item.transform.position = transform.position;
            Destroy(item, m_lifeTime);
        }
    }
}
