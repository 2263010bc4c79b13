using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row of the factory's weapon list: its cells show the given weapons in order and the
/// cells past the list are hidden.
/// </summary>
public class InventoryRowCell : MonoBehaviour
{
    public InventoryCell[] m_cells;

    public void Show(List<WeaponData> list, WeaponFactoryUI owner)
    {
        for (int i = 0; i < m_cells.Length; i++)
        {
            if (i < list.Count)
            {
                m_cells[i].Show(list[i], owner);
            }
            else
            {
                m_cells[i].Hide();
            }
        }
    }

    public InventoryCell GetCell(int index)
    {
        return m_cells[index];
    }
}
