using System.Collections.Generic;

/// <summary>
/// The player's items: count by item id, saved under SAVE_ITEM_KEY.
/// </summary>
public class ItemManager : DH_Singleton<ItemManager>
{
    // key : item id, value : count
    private Dictionary<int, int> m_items = new Dictionary<int, int>();

    /// <summary>
    /// MiniJSON writes the int keys as strings, so they are parsed back. Values come back as long.
    /// </summary>
    public void LoadDatas()
    {
        m_items.Clear();

        Dictionary<string, object> saveDicts = Util.ReadSave(Config.SAVE_ITEM_KEY) as Dictionary<string, object>;
        if (saveDicts != null)
        {
            foreach (KeyValuePair<string, object> pair in saveDicts)
            {
                m_items.Add(int.Parse(pair.Key), (int)(long)pair.Value);
            }
        }
    }

    private void SaveDatas()
    {
        Util.WriteSave(Config.SAVE_ITEM_KEY, m_items);
    }

    /// <summary>
    /// A negative count spends; callers check the count first.
    /// </summary>
    public void AddItem(int id, int count)
    {
        if (m_items.ContainsKey(id))
        {
            m_items[id] += count;
        }
        else
        {
            m_items.Add(id, count);
        }

        SaveDatas();
    }

    public int GetItemCount(int id)
    {
        if (m_items.ContainsKey(id))
        {
            return m_items[id];
        }

        return 0;
    }
}
