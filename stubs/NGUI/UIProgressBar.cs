// Stand-in for NGUI's UIProgressBar: keeps its value between 0 and 1; no foreground drawing.
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    [SerializeField] protected float m_value = 1f;

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public float value
    {
        get { return m_value; }
        set { Set(value); }
    }

    public void Set(float val, bool notify = true)
    {
        m_value = Mathf.Clamp01(val);
    }
}
