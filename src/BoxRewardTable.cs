using System.Collections.Generic;

/// <summary>
/// What a box gives, by the way it was gained: the reward pools paid when it opens.
/// </summary>
public class BoxRewardTable : Table<BoxRewardData>
{
    /// <summary>
    /// The rewards of that box gained that way, or null.
    /// </summary>
    public static BoxRewardData GetData(int boxId, BoxRewardType rewardType)
    {
        return Datas.Find(data => data.BoxID == boxId && data.rewardType == rewardType);
    }
}

public class BoxRewardData : TableRow
{
    public int BoxID;
    public BoxRewardType rewardType;
    public int[] RewardPoolIDs;

    public BoxRewardData(Dictionary<string, object> row) : base(row)
    {
        BoxID = Int("BoxID");
        rewardType = Enum<BoxRewardType>("rewardType");
        RewardPoolIDs = Ints("RewardPoolIDs");
    }
}
