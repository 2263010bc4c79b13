using UnityEngine;

/// <summary>
/// Battle background layer; its water is hidden in sleep mode.
/// </summary>
public class GameLayer : MonoBehaviour
{
    public GameObject m_waterObject = null;

    private void Start()
    {
        SetVisibleWater(!SMUser.IsSleepMode);
    }

    public void SetVisibleWater(bool visible)
    {
        if (m_waterObject)
        {
            m_waterObject.SetActive(visible);
        }
    }
}
