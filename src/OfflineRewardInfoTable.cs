using System.Collections.Generic;

/// <summary>
/// The offline reward's settings, one row: the most hours that count, and the reward slots
/// (type and id) whose amounts each tier of OfflineRewardTable gives.
/// </summary>
public class OfflineRewardInfoTable : Table<OfflineRewardInfoData>
{
    public static int MaxHour
    {
        get { return Datas[0].MaxHour; }
    }

    public static RewardType GetRewardType(int index)
    {
        return Datas[0].RewardTypes[index];
    }

    public static int GetRewardId(int index)
    {
        return Datas[0].RewardIds[index];
    }
}

public class OfflineRewardInfoData : TableRow
{
    public int MaxHour;
    public RewardType[] RewardTypes;
    public int[] RewardIds;

    public OfflineRewardInfoData(Dictionary<string, object> row) : base(row)
    {
        MaxHour = Int("MaxHour");
        RewardTypes = Enums<RewardType>("RewardTypes");
        RewardIds = Ints("RewardIds");
    }
}
