using UnityEngine;

/// <summary>
/// Enchant gauge: one pip a level, and a max mark once the weapon can be enchanted no further.
/// </summary>
public class LevelGaugeUI : MonoBehaviour
{
    public UISprite[] m_gauges;
    public GameObject m_maxObject = null;

    public void Show(int level)
    {
        for (int i = 0; i < m_gauges.Length; i++)
        {
            m_gauges[i].cachedGameObject.SetActive(i < level);
        }
        if (m_maxObject)
        {
            m_maxObject.SetActive(false);
        }
    }

    public void Max()
    {
        Show(m_gauges.Length);
        if (m_maxObject)
        {
            m_maxObject.SetActive(true);
        }
    }
}
