using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// The player's achievements, one per AchievementTable row, saved as one list under
/// SAVE_ACHIEVEMENTS_KEY; and the record of weapons made (count by weapon id, under
/// SAVE_MAKE_WEAPON_RECORD).
/// </summary>
public class AchievementManager : DH_Singleton<AchievementManager>
{
    private List<Achievement> m_achievements = new List<Achievement>();
    // key : weapon id, value : count made
    private Dictionary<int, int> m_makeWeaponRecord = new Dictionary<int, int>();

    /// <summary>
    /// Each row takes its saved state when there is one, else starts fresh.
    /// </summary>
    public void loadAchievements()
    {
        m_achievements.Clear();

        // key : achievement id
        Dictionary<int, Achievement> saved = new Dictionary<int, Achievement>();
        string save_json = PlayerPrefs.GetString(Config.SAVE_ACHIEVEMENTS_KEY, string.Empty);
        if (0 < save_json.Length)
        {
            save_json = Util.Decrypt(save_json);
            List<object> saveDicts = Json.Deserialize(save_json) as List<object>;
            if (saveDicts != null)
            {
                foreach (Dictionary<string, object> elem in saveDicts)
                {
                    Achievement achievement = new Achievement(elem);
                    saved[achievement.Data.id] = achievement;
                }
            }
        }

        foreach (AchievementData data in AchievementTable.Datas)
        {
            if (saved.ContainsKey(data.id))
            {
                m_achievements.Add(saved[data.id]);
            }
            else
            {
                m_achievements.Add(new Achievement(data));
            }
        }
    }

    public void saveAchievements()
    {
        List<Dictionary<string, object>> saveData = new List<Dictionary<string, object>>();
        for (int i = 0; i < m_achievements.Count; i++)
        {
            saveData.Add(m_achievements[i].getSaveData());
        }

        string save_json = Json.Serialize(saveData);
        PlayerPrefs.SetString(Config.SAVE_ACHIEVEMENTS_KEY, Util.Encrypt(save_json));
    }

    /// <summary>
    /// True while some achievement's reward waits to be taken (BadgeManager's red dot).
    /// </summary>
    public bool HasReward
    {
        get { return m_achievements.Exists(achievement => achievement.status == Achievement.Status.Complete); }
    }

    /// <summary>
    /// The achievement of that table id, or null.
    /// </summary>
    public Achievement GetAchievement(int id)
    {
        return m_achievements.Find(achievement => achievement.Data.id == id);
    }

    /// <summary>
    /// Adds v to every achievement that counts this type, then saves.
    /// </summary>
    public void AddAchievementValue(AchievementType type, int v)
    {
        for (int i = 0; i < m_achievements.Count; i++)
        {
            if (m_achievements[i].Data.type == type)
            {
                m_achievements[i].AddValue(v);
            }
        }

        saveAchievements();
    }

    /// <summary>
    /// MiniJSON writes the int keys as strings, so they are parsed back. Values come back as long.
    /// </summary>
    public void LoadMakeWeaponRecord()
    {
        m_makeWeaponRecord.Clear();

        string save_json = PlayerPrefs.GetString(Config.SAVE_MAKE_WEAPON_RECORD, string.Empty);
        if (0 < save_json.Length)
        {
            save_json = Util.Decrypt(save_json);
            Dictionary<string, object> saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;
            if (saveDicts != null)
            {
                foreach (KeyValuePair<string, object> pair in saveDicts)
                {
                    m_makeWeaponRecord.Add(int.Parse(pair.Key), (int)(long)pair.Value);
                }
            }
        }
    }

    /// <summary>
    /// Counts one weapon of that id made, and saves the record.
    /// </summary>
    public void AddMakeWeaponRecord(int weaponId)
    {
        if (m_makeWeaponRecord.ContainsKey(weaponId))
        {
            m_makeWeaponRecord[weaponId]++;
        }
        else
        {
            m_makeWeaponRecord.Add(weaponId, 1);
        }

        string save_json = Json.Serialize(m_makeWeaponRecord);
        PlayerPrefs.SetString(Config.SAVE_MAKE_WEAPON_RECORD, Util.Encrypt(save_json));
    }
}
