using System.Collections.Generic;

/// <summary>
/// Counts by id saved under one PlayerPrefs key: the player's items, materials and make-weapon
/// record.
/// </summary>
public class CountStore
{
    private string m_saveKey;
    // key : id, value : count
    private Dictionary<int, int> m_counts = new Dictionary<int, int>();

    public CountStore(string saveKey)
    {
        m_saveKey = saveKey;
    }

    /// <summary>
    /// MiniJSON writes the int keys as strings, so they are parsed back. Values come back as long.
    /// </summary>
    public void Load()
    {
        m_counts.Clear();

        Dictionary<string, object> saveDicts = Util.ReadSave(m_saveKey) as Dictionary<string, object>;
        if (saveDicts != null)
        {
            foreach (KeyValuePair<string, object> pair in saveDicts)
            {
                m_counts.Add(int.Parse(pair.Key), (int)(long)pair.Value);
            }
        }
    }

    /// <summary>
    /// A negative count spends; callers check the count first. Saved at once.
    /// </summary>
    public void Add(int id, int count)
    {
        m_counts[id] = Get(id) + count;
        Util.WriteSave(m_saveKey, m_counts);
    }

    public int Get(int id)
    {
        int count;
        m_counts.TryGetValue(id, out count);
        return count;
    }
}
