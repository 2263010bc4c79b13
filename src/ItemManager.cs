using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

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

        string save_json = PlayerPrefs.GetString(Config.SAVE_ITEM_KEY, string.Empty);
        if (0 < save_json.Length)
        {
            save_json = Util.Decrypt(save_json);
            Dictionary<string, object> saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;
            if (saveDicts != null)
            {
                foreach (KeyValuePair<string, object> pair in saveDicts)
                {
                    m_items.Add(int.Parse(pair.Key), (int)(long)pair.Value);
                }
            }
        }
    }

    private void SaveDatas()
    {
        string save_json = Json.Serialize(m_items);
        PlayerPrefs.SetString(Config.SAVE_ITEM_KEY, Util.Encrypt(save_json));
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
