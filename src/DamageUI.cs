using UnityEngine;

/// <summary>
/// Pooled damage number: shows the damage in the colour of its font for m_duration seconds,
/// then hides and goes back to Cache for reuse.
/// </summary>
public class DamageUI : MonoBehaviour
{
    public enum Status
    {
        Cache,
        Show,
    }

    public UILabel m_label = null;
    public Color m_normalColor = Color.white;
    public Color m_criticalColor = new Color(1f, 0.92f, 0.016f);
    public float m_duration = 1f;

    private Status m_status = Status.Cache;
    private float m_time = 0f;

    public Status status
    {
        get { return m_status; }
    }

    public void Show(long damage, DamageFont font)
    {
        m_status = Status.Show;
        m_time = 0f;
        m_label.text = string.Format("{0}", damage);
        m_label.color = (font == DamageFont.Critical) ? m_criticalColor : m_normalColor;
        gameObject.SetActive(true);
    }

    private void Update()
    {
        if (m_status == Status.Show)
        {
            m_time += Time.deltaTime;
            if (m_time >= m_duration)
            {
                m_status = Status.Cache;
                gameObject.SetActive(false);
            }
        }
    }
}
