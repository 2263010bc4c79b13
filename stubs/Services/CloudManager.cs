// Stand-in for the cloud save front: each slot is kept in a file under persistentDataPath; a slot never saved loads as an empty string.
using System.IO;
using UnityEngine;

public class CloudManager : SA.Common.Pattern.Singleton<CloudManager>
{
    public enum DataType
    {
        Slot_1,
    }

    private string m_folder = null;

    public void init()
    {
        m_folder = Path.Combine(Application.persistentDataPath, "Cloud");
        Directory.CreateDirectory(m_folder);
    }

    /// <summary>
    /// Fails until init has signed in to the cloud.
    /// </summary>
    public void SaveData(DataType slot, string data, System.Action<bool, string> callback)
    {
        if (m_folder == null)
        {
            callback(false, string.Empty);
            return;
        }

        File.WriteAllText(SlotPath(slot), data);
        callback(true, data);
    }

    public void LoadData(DataType slot, System.Action<bool, string> callback)
    {
        if (m_folder == null)
        {
            callback(false, string.Empty);
            return;
        }

        string path = SlotPath(slot);
        callback(true, File.Exists(path) ? File.ReadAllText(path) : string.Empty);
    }

    private string SlotPath(DataType slot)
    {
        return Path.Combine(m_folder, slot + ".txt");
    }
}
