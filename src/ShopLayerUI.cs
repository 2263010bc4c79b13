/*
 * One shop tab: lists the ShopTable entries of its type in a scroll grid, sorted by Index in
 * ascending order. Cells are pooled. Refresh hides them all, then GetCacheAbstractShopCell hands
 * out hidden cells first and builds new ones from the grid's prefab only when none are free, so
 * the pool grows to the longest list shown and never shrinks. Load and Show set the panel's
 * sorting order and depth so the tab draws at the depth the caller passes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ShopLayerUI : RHMonoBehaviour
{
    public ShopData.Type type = ShopData.Type.None;
    public ScrollViewGrid m_scrollViewGrid = null;
    public UIScrollView m_scrollView = null;
    List<AbstractShopCell> m_cells = new List<AbstractShopCell>();
    ShopPopup m_popup = null;

    public void Load(ShopPopup popup, int depth)
    {
        m_popup = popup;

        if(m_scrollView && m_scrollView.panel)
        {
            m_scrollView.panel.sortingOrder = depth;
            m_scrollView.panel.depth = depth;
        }
        Refresh();
    }

    public void Refresh()
    {
        // Old cells are hidden, then shown again for the entries before new ones are made.
        for(int i=0; i < m_cells.Count; ++i)
        {
            m_cells[i].Hide();
        }

        var list = ShopTable.GetData(type);

        // Sorts the returned list in place by Index; List.Sort is not stable, so entries with
        // equal Index may come out in any order.
        list.Sort((x, y) =>
        {
            if(x.Index > y.Index)
            {
                return 1;
            }
            else if (x.Index < y.Index)
            {
                return -1;
            }
            return 0;
        });
        for (int i=0; i < list.Count; ++i)
        {
            // Relies on Show activating the cell; otherwise the same hidden cell would be returned
            // for every entry.
            var item = GetCacheAbstractShopCell();
            if (item)
            {
                item.Show(m_popup, list[i], this);
            }
        }
        if (m_scrollViewGrid)
        {
            // The grid is laid out again after the set of visible cells changes.
            m_scrollViewGrid.reposition();
        }
    }

    public void RefreshAllCells()
    {
        for (int i=0; i < m_cells.Count; ++i)
        {
            m_cells[i].Refresh();
        }
    }

    /// <summary>
    /// A hidden cell if there is one, else a new cell; it returns null when there is no grid or
    /// prefab.
    /// </summary>
    public AbstractShopCell GetCacheAbstractShopCell()
    {
        for (int i = 0; i < m_cells.Count; ++i)
        {
            if (!m_cells[i].cacheGameObject.activeSelf)
            {
                return m_cells[i];
            }
        }
        if (m_scrollViewGrid && m_scrollViewGrid.scrollViewItem)
        {
            // Setting transform.parent keeps the world scale, so local scale is reset to one under
            // the grid.
            var go = GameObject.Instantiate(m_scrollViewGrid.scrollViewItem);
            go.transform.parent = m_scrollViewGrid.transform;
            go.transform.localScale = Vector3.one;

            var item = go.GetComponent<AbstractShopCell>();
            // A prefab without an AbstractShopCell yields null, and the new object is not pooled.
            if (item)
            {
                m_cells.Add(item);
            }
            return item;
        }
        return null;
    }

    public void Show(int depth)
    {
        cacheGameObject.SetActive(true);

        if (m_scrollView && m_scrollView.panel)
        {
            m_scrollView.panel.sortingOrder = depth;
            m_scrollView.panel.depth = depth;
        }
    }

    public void Hide()
    {
        cacheGameObject.SetActive(false);
    }
}
