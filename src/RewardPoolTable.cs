/// <summary>
/// Holds the RewardPoolData rows read from Resources/Table/RewardPool.json, looked up by id.
/// </summary>
public class RewardPoolTable : Table<RewardPoolData>
{
}
