using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One achievement: what it counts, its tab, and per level a goal and a reward. A Repeat
/// achievement has one level. Levels past the last read the last one.
/// </summary>
public class AchievementData : TableRow
{
    public AchievementTab Tab;
    public AchievementType type;
    public int[] Goals;
    private RewardType[] m_rewardTypes;
    private int[] m_rewardItemIds;
    private int[] m_rewardValues;

    public AchievementData(Dictionary<string, object> row) : base(row)
    {
        Tab = Enum<AchievementTab>("Tab");
        type = Enum<AchievementType>("type");
        Goals = Ints("Goals");
        m_rewardTypes = Enums<RewardType>("RewardTypes");
        m_rewardItemIds = Ints("RewardItemIds");
        m_rewardValues = Ints("RewardValues");
    }

    public int MaxLevel
    {
        get { return Goals.Length; }
    }

    public int GetGoal(int level)
    {
        return Goals[Mathf.Min(level, MaxLevel - 1)];
    }

    public RewardType GetRewardType(int level)
    {
        return m_rewardTypes[Mathf.Min(level, MaxLevel - 1)];
    }

    public int GetRewardItemId(int level)
    {
        return m_rewardItemIds[Mathf.Min(level, MaxLevel - 1)];
    }

    public int GetRewardValue(int level)
    {
        return m_rewardValues[Mathf.Min(level, MaxLevel - 1)];
    }
}
