/// <summary>
/// Holds the offline reward tiers: gold per hour and reward slot amounts.
/// </summary>
public class OfflineRewardTable : Table<OfflineRewardData>
{
}
