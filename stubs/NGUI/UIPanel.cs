// Stand-in for NGUI's UIPanel: keeps its alpha, depth and sorting order; no drawing or clipping.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] protected float m_alpha = 1f;
    [SerializeField] protected int m_depth = 0;
    [SerializeField] protected int m_sortingOrder = 0;

    public override float alpha
    {
        get { return m_alpha; }
        set { m_alpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return m_depth; }
        set { m_depth = value; }
    }

    public int sortingOrder
    {
        get { return m_sortingOrder; }
        set { m_sortingOrder = value; }
    }
}
