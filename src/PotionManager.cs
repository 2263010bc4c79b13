using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's potions, one Potion per PotionTable row, saved as one list under
/// SAVE_POTION_KEY. OnChangePotion receives the id of every potion that changes.
/// </summary>
public class PotionManager : DH_Singleton<PotionManager>
{
    public System.Action<int> OnChangePotion;

    private Dictionary<int, Potion> m_potions = new Dictionary<int, Potion>();

    /// <summary>
    /// Rebuilds the potions empty from the table; LoadPotion then restores the saved ones.
    /// </summary>
    public void Init()
    {
        m_potions.Clear();
        foreach (PotionData data in PotionTable.Datas)
        {
            m_potions.Add(data.id, new Potion(data));
        }
    }

    public void LoadPotion()
    {
        List<object> saveDicts = Util.ReadSave(Config.SAVE_POTION_KEY) as List<object>;
        if (saveDicts != null)
        {
            foreach (Dictionary<string, object> elem in saveDicts)
            {
                Potion potion = new Potion(elem);
                m_potions[potion.Data.id] = potion;
            }
        }
    }

    public void SavePotion()
    {
        List<Dictionary<string, object>> saveData = new List<Dictionary<string, object>>();
        foreach (KeyValuePair<int, Potion> pair in m_potions)
        {
            saveData.Add(pair.Value.GetSaveData());
        }

        Util.WriteSave(Config.SAVE_POTION_KEY, saveData);
    }

    /// <summary>
    /// Saves and tells the listener which potion changed.
    /// </summary>
    public void ChangePotion(int id)
    {
        SavePotion();
        if (OnChangePotion != null)
        {
            OnChangePotion(id);
        }
    }

    /// <summary>
    /// The potion of that id, or null when the table has no such potion.
    /// </summary>
    public Potion GetPotion(int id)
    {
        Potion potion;
        m_potions.TryGetValue(id, out potion);
        return potion;
    }

    public void AddPotion(int id, int count)
    {
        // A first run adds potions before Init: with nothing saved they start from the table.
        if (!PlayerPrefs.HasKey(Config.SAVE_POTION_KEY))
        {
            Init();
        }
        Potion potion = GetPotion(id);
        if (potion)
        {
            potion.Add(count);
        }
    }
}
