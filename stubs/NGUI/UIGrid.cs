// Stand-in for NGUI's UIGrid: Reposition lays the active children out in cells, line by line, as NGUI does.
using UnityEngine;
using System.Collections.Generic;

public class UIGrid : UIWidgetContainer
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>
    /// Cells per line before the next line starts below; 0 keeps every cell on one line.
    /// </summary>
    public int maxPerLine = 0;

    /// <summary>
    /// The active children, in hierarchy order.
    /// </summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public virtual void Reposition()
    {
        List<Transform> list = GetChildList();
        int x = 0;
        int y = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Transform child = list[i];
            child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);

            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
