using System.Collections.Generic;

/// <summary>
/// The player's achievements, one per AchievementTable row, saved as one list under
/// SAVE_ACHIEVEMENTS_KEY; and the record of weapons made (count by weapon id, under
/// SAVE_MAKE_WEAPON_RECORD).
/// </summary>
public class AchievementManager : DH_Singleton<AchievementManager>
{
    private List<Achievement> m_achievements = new List<Achievement>();
    // key : weapon id, value : count made
    private CountStore m_makeWeaponRecord = new CountStore(Config.SAVE_MAKE_WEAPON_RECORD);

    /// <summary>
    /// Each row takes its saved state when there is one, else starts fresh.
    /// </summary>
    public void loadAchievements()
    {
        m_achievements.Clear();

        // key : achievement id
        Dictionary<int, Achievement> saved = new Dictionary<int, Achievement>();
        List<object> saveDicts = Util.ReadSave(Config.SAVE_ACHIEVEMENTS_KEY) as List<object>;
        if (saveDicts != null)
        {
            foreach (Dictionary<string, object> elem in saveDicts)
            {
                Achievement achievement = new Achievement(elem);
                saved[achievement.Data.id] = achievement;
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

        Util.WriteSave(Config.SAVE_ACHIEVEMENTS_KEY, saveData);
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

    public void LoadMakeWeaponRecord()
    {
        m_makeWeaponRecord.Load();
    }

    /// <summary>
    /// Counts one weapon of that id made, and saves the record.
    /// </summary>
    public void AddMakeWeaponRecord(int weaponId)
    {
        m_makeWeaponRecord.Add(weaponId, 1);
    }
}
