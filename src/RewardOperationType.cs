/// <summary>
/// How a reward pool pays: Select picks one reward by its rate, All gives every reward.
/// </summary>
public enum RewardOperationType
{
    Select,
    All,
}
