// Stand-in for NGUI's UIWidget: keeps its colour and size; no rendering.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        Center,
    }

    [SerializeField] protected Color m_color = Color.white;
    [SerializeField] protected int m_width = 100;
    [SerializeField] protected int m_height = 100;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public override float alpha
    {
        get { return m_color.a; }
        set { m_color.a = value; }
    }

    public int width
    {
        get { return m_width; }
        set { m_width = value; }
    }

    public int height
    {
        get { return m_height; }
        set { m_height = value; }
    }

    /// <summary>
    /// As NGUI does: rounds the local position to whole pixels and resets the scale to one,
    /// keeping its sign.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        cachedTransform.localPosition = pos;

        Vector3 scale = cachedTransform.localScale;
        cachedTransform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
    }
}
