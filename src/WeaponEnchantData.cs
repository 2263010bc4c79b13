using System.Collections.Generic;

/// <summary>
/// One enchant level (id is the level reached): its success rate, the attack gain as a share of
/// the weapon's MinAttack, the fail results' rates (Keep, Decrement1, Decrement2, Destroy), and the
/// multiples of the weapon's gold price and, per material and item slot, of its base count (0: the
/// slot is not needed).
/// </summary>
public class WeaponEnchantData : TableRow
{
    public float EnchantRate;
    public float MinIncrement;
    public float MaxIncrement;
    public float[] EnchantFailRate;
    public int PriceFactor;
    public int[] MaterialFactors;
    public int[] ItemFactors;

    public WeaponEnchantData(Dictionary<string, object> row) : base(row)
    {
        EnchantRate = Float("EnchantRate");
        MinIncrement = Float("MinIncrement");
        MaxIncrement = Float("MaxIncrement");
        EnchantFailRate = Floats("EnchantFailRate");
        PriceFactor = Int("PriceFactor");
        MaterialFactors = Ints("MaterialFactors");
        ItemFactors = Ints("ItemFactors");
    }

    public int GetEnchantPrice(int basePrice)
    {
        return basePrice * PriceFactor;
    }
}
