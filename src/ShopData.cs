using System.Collections.Generic;

/// <summary>
/// A shop offer: its tab (type) and place on it (Index), its price, and its rewards (the parallel
/// arrays rewardTypes, RewardIds, RewardValues). A Normal offer gives every reward; a Random one
/// draws RewardValues[0] rewards per unit bought by RewardRates. In-app offers carry the store
/// product ids; one-time purchases have an extraType.
/// </summary>
public class ShopData : TableRow
{
    public enum Type
    {
        None,
        Item,
        Gold,
        Dia,
        Package,
    }

    /// <summary>
    /// One-time purchases. CheckRestore walks Noads up to Max.
    /// </summary>
    public enum ExtraType
    {
        None,
        Noads,
        AttackSpeed,
        Max,
    }

    public enum RewardProvideType
    {
        Normal,
        Random,
    }

    public Type type;
    public int Index;
    public ExtraType extraType;
    public PriceType priceType;
    public int Price;
    public int Limit;
    public RewardProvideType rewardProvideType;
    public RewardType[] rewardTypes;
    public int[] RewardIds;
    public int[] RewardValues;
    public float[] RewardRates;
    public string inappID;
    public string oneInappID;

    public ShopData(Dictionary<string, object> row) : base(row)
    {
        type = Enum<Type>("type");
        Index = Int("Index");
        extraType = Enum<ExtraType>("extraType");
        priceType = Enum<PriceType>("priceType");
        Price = Int("Price");
        Limit = Int("Limit");
        rewardProvideType = Enum<RewardProvideType>("rewardProvideType");
        rewardTypes = Enums<RewardType>("rewardTypes");
        RewardIds = Ints("RewardIds");
        RewardValues = Ints("RewardValues");
        RewardRates = Floats("RewardRates");
        inappID = Str("inappID");
        oneInappID = Str("oneInappID");
    }

    public string name
    {
        get { return Text("name"); }
    }

    public string RewardText
    {
        get { return Text("RewardText"); }
    }

    /// <summary>
    /// The tag over the offer, such as "HOT"; empty for none.
    /// </summary>
    public string TagText
    {
        get { return Text("TagText"); }
    }
}
