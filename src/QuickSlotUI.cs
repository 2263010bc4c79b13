/*
 * Shows the weapons held in the quick slots and reacts to taps in one of two modes. In Select mode
 * a tap marks one cell as chosen, and SetSelectSlotWeapon then writes a weapon into that cell's
 * slot and clears the choice. In Equip mode a tap equips that slot's weapon on the current
 * character. Slot changes redraw every cell, and the handler is hooked only while the object is
 * enabled.
 */
using UnityEngine;

public class QuickSlotUI : MonoBehaviour
{
    public QuickSlotCell[] m_cells = null;
    private QuickSlotCell m_selectCell = null;
    public enum Type
    {
        Select,
        Equip,
    }
    public Type type;

    public QuickSlotCell SelectCell { get { return m_selectCell; } }

    void OnEnable()
    {
        // Removed again in OnDisable, so a disabled bar gets no redraws and re-enabling does not
        // add the handler twice.
        DH_Singleton<QuickSlotManager>.Instance.OnChangeSlot += Instance_OnChangeSlot;
    }

    void Start()
    {
        Refresh();
    }

    void OnDisable()
    {
        DH_Singleton<QuickSlotManager>.Instance.OnChangeSlot -= Instance_OnChangeSlot;
    }

    void Instance_OnChangeSlot()
    {
        Refresh();
    }

    public void OnChangeEquipWeapon()
    {
        Refresh();
    }

    public void Refresh()
    {
        for (int i = 0; i < m_cells.Length; ++i)
        {
            if (null != m_cells[i])
            {
                var weapon = DH_Singleton<QuickSlotManager>.Instance.GetSlot(m_cells[i].Index);
                // Each cell reads the slot matching its own Index; the flag tells the cell it is
                // in Equip mode.
                m_cells[i].Show(weapon, (type == Type.Equip));
            }
        }
    }

    public void Select(QuickSlotCell cell)
    {
        if (type == Type.Select)
        {
            m_selectCell = cell;
            for (int i = 0; i < m_cells.Length; ++i)
            {
                // Only the tapped cell is selected, and every other cell is unselected.
                if (m_cells[i] == cell)
                {
                    m_cells[i].Select();
                }
                else
                {
                    m_cells[i].Unselect();
                }
            }
        }
        else if(type == Type.Equip)
        {
            if (cell)
            {
                var weapon = DH_Singleton<QuickSlotManager>.Instance.GetSlot(cell.Index);
                // Empty slots and the weapon already equipped are skipped.
                if (weapon && SMUser.Instance.EquipCharacter.equipWeapon != weapon)
                {
                    SMUser.Instance.EquipCharacter.EquipWeapon(weapon);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing without both a weapon and a chosen cell.
    /// </summary>
    public void SetSelectSlotWeapon(Weapon weapon)
    {
        if (weapon && SelectCell)
        {
            DH_Singleton<QuickSlotManager>.Instance.SetSlot(SelectCell.Index, weapon);
            SelectCell.Unselect();
            m_selectCell = null;
        }
    }
}
