using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// The weapon collection: the ids of the weapons collected, saved as a list under
/// SAVE_COLLECT_KEY.
/// </summary>
public class CollectManager : DH_Singleton<CollectManager>
{
    private HashSet<int> m_collects = new HashSet<int>();

    public void Init()
    {
        m_collects.Clear();

        string save_json = PlayerPrefs.GetString(Config.SAVE_COLLECT_KEY, string.Empty);
        if (0 < save_json.Length)
        {
            save_json = Util.Decrypt(save_json);
            List<object> saveList = Json.Deserialize(save_json) as List<object>;
            if (saveList != null)
            {
                foreach (object id in saveList)
                {
                    m_collects.Add((int)(long)id);
                }
            }
        }
    }
}
