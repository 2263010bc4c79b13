/// <summary>
/// One line of a random shop purchase: what was drawn and how many times.
/// </summary>
public class PurchaseResult
{
    public RewardType RewardType { get; private set; }
    public int ID { get; private set; }
    public int Value { get; private set; }

    public PurchaseResult(RewardType type, int id, int value)
    {
        RewardType = type;
        ID = id;
        Value = value;
    }
}
