/// <summary>
/// A reward to grant through SMUser.GainReward: its type, id, sub id and amount.
/// </summary>
public class RewardResult
{
    public RewardType rewardType { get; private set; }
    public int ID { get; private set; }
    public int SubID { get; private set; }
    public long Value { get; private set; }

    public RewardResult(RewardType type, int id, int subId, long value)
    {
        rewardType = type;
        ID = id;
        SubID = subId;
        Value = value;
    }
}
