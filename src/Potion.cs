using System;
using System.Collections.Generic;

/// <summary>
/// A potion kind the player holds: how many, whether one is running and for how many seconds
/// more (remainTime, counted down by its button), and whether it is re-used automatically.
/// Every change is saved through PotionManager, so a running potion resumes after a restart.
/// </summary>
public class Potion : Nullable
{
    private float m_remainTime = 0f;

    public PotionData Data { get; private set; }
    public int count { get; private set; }
    public bool isUse { get; private set; }
    public bool auto { get; private set; }

    /// <summary>
    /// Seconds left of the running potion. Saved each time its whole seconds change, so a restart
    /// loses less than a second of it.
    /// </summary>
    public float remainTime
    {
        get { return m_remainTime; }
        set
        {
            bool changed = (long)m_remainTime != (long)value;
            m_remainTime = value;
            if (changed)
            {
                PotionManager.Instance.SavePotion();
            }
        }
    }

    public Potion(PotionData data)
    {
        Data = data;
    }

    /// <summary>
    /// Load path: the keys match GetSaveData; a whole float comes back from MiniJSON as long.
    /// </summary>
    public Potion(Dictionary<string, object> dict)
    {
        Data = PotionTable.GetData((int)(long)dict["ID"]);
        count = (int)(long)dict["Count"];
        isUse = 1 == (long)dict["IsUse"];
        auto = 1 == (long)dict["Auto"];
        m_remainTime = Convert.ToSingle(dict["ElapsedTime"]);
    }

    public Dictionary<string, object> GetSaveData()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("ID", Data.id);
        dict.Add("Count", count);
        dict.Add("IsUse", isUse ? 1 : 0);
        dict.Add("Auto", auto ? 1 : 0);
        dict.Add("ElapsedTime", m_remainTime);
        return dict;
    }

    public void Add(int value)
    {
        count += value;
        PotionManager.Instance.ChangePotion(Data.id);
    }

    /// <summary>
    /// Starts one potion for its Duration. False, and nothing spent, when none is left or one is
    /// already running.
    /// </summary>
    public bool Use()
    {
        if (count <= 0 || isUse)
        {
            return false;
        }

        count--;
        isUse = true;
        m_remainTime = Data.Duration;
        PotionManager.Instance.ChangePotion(Data.id);
        return true;
    }

    public void End()
    {
        isUse = false;
        m_remainTime = 0f;
        PotionManager.Instance.ChangePotion(Data.id);
    }

    public void Auto()
    {
        auto = true;
        PotionManager.Instance.ChangePotion(Data.id);
    }

    public void ReleaseAuto()
    {
        auto = false;
        PotionManager.Instance.ChangePotion(Data.id);
    }
}
