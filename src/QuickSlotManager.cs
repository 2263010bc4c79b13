using System.Collections.Generic;

/// <summary>
/// The weapons put in the quick slots, by slot index. Saved under SAVE_QUICK_SLOT_KEY as the
/// unique key of each slot's weapon, so weapons must be loaded first. OnChangeSlot is raised on
/// every change.
/// </summary>
public class QuickSlotManager : DH_Singleton<QuickSlotManager>
{
    public event System.Action OnChangeSlot;

    // key : slot index, value : weapon
    private Dictionary<int, Weapon> m_slots = new Dictionary<int, Weapon>();

    /// <summary>
    /// A saved key whose weapon is no longer held leaves its slot empty.
    /// </summary>
    public void LoadQuickSlot()
    {
        m_slots.Clear();

        Dictionary<string, object> saveDicts = Util.ReadSave(Config.SAVE_QUICK_SLOT_KEY) as Dictionary<string, object>;
        if (saveDicts != null)
        {
            foreach (KeyValuePair<string, object> pair in saveDicts)
            {
                Weapon weapon = InventoryManager.Instance.GetWeapon((int)(long)pair.Value);
                if (weapon)
                {
                    m_slots.Add(int.Parse(pair.Key), weapon);
                }
            }
        }
    }

    private void SaveQuickSlot()
    {
        Dictionary<int, int> saveData = new Dictionary<int, int>();
        foreach (KeyValuePair<int, Weapon> pair in m_slots)
        {
            saveData.Add(pair.Key, pair.Value.Key);
        }

        Util.WriteSave(Config.SAVE_QUICK_SLOT_KEY, saveData);
    }

    private void changeSlot()
    {
        SaveQuickSlot();
        if (OnChangeSlot != null)
        {
            OnChangeSlot();
        }
    }

    public Weapon GetSlot(int index)
    {
        if (m_slots.ContainsKey(index))
        {
            return m_slots[index];
        }

        return null;
    }

    public void SetSlot(int index, Weapon weapon)
    {
        m_slots[index] = weapon;
        changeSlot();
    }

    /// <summary>
    /// A destroyed weapon leaves every slot that holds it.
    /// </summary>
    public void CheckDestroyWeapon(Weapon weapon)
    {
        List<int> indexes = new List<int>();
        foreach (KeyValuePair<int, Weapon> pair in m_slots)
        {
            if (pair.Value == weapon)
            {
                indexes.Add(pair.Key);
            }
        }

        if (0 < indexes.Count)
        {
            for (int i = 0; i < indexes.Count; i++)
            {
                m_slots.Remove(indexes[i]);
            }
            changeSlot();
        }
    }
}
