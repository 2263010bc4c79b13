using System.Collections.Generic;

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

        List<object> saveList = Util.ReadSave(Config.SAVE_COLLECT_KEY) as List<object>;
        if (saveList != null)
        {
            foreach (object id in saveList)
            {
                m_collects.Add((int)(long)id);
            }
        }
    }
}
