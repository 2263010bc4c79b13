using System.Collections.Generic;

/// <summary>
/// One offline reward tier (id is the tier, chosen by the character's DPS): gold per hour away,
/// and the amount of each reward slot of OfflineRewardInfoTable (0: none).
/// </summary>
public class OfflineRewardData : TableRow
{
    public int GoldPerHour;
    public int[] RewardValues;

    public OfflineRewardData(Dictionary<string, object> row) : base(row)
    {
        GoldPerHour = Int("GoldPerHour");
        RewardValues = Ints("RewardValues");
    }

    public int GetGold(int hour)
    {
        return GoldPerHour * hour;
    }

    /// <summary>
    /// key: reward slot, value: amount; only the slots this tier gives.
    /// </summary>
    public Dictionary<int, int> GetReward()
    {
        Dictionary<int, int> rewards = new Dictionary<int, int>();
        for (int i = 0; i < RewardValues.Length; i++)
        {
            if (0 < RewardValues[i])
            {
                rewards.Add(i, RewardValues[i]);
            }
        }
        return rewards;
    }
}
