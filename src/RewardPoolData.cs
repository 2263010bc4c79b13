using System.Collections.Generic;

/// <summary>
/// A pool of rewards (the parallel arrays RewardTypes, RewardIds, RewardValues, RewardRates):
/// Select pays the one a draw picks by the rates, All pays every one (SMUser.GainReward).
/// </summary>
public class RewardPoolData : TableRow
{
    public RewardOperationType RewardOperationType;
    public RewardType[] RewardTypes;
    public int[] RewardIds;
    public int[] RewardValues;
    public float[] RewardRates;

    public RewardPoolData(Dictionary<string, object> row) : base(row)
    {
        RewardOperationType = Enum<RewardOperationType>("RewardOperationType");
        RewardTypes = Enums<RewardType>("RewardTypes");
        RewardIds = Ints("RewardIds");
        RewardValues = Ints("RewardValues");
        RewardRates = Floats("RewardRates");
    }
}
