/// <summary>
/// The enchant levels, keyed by the level being reached.
/// </summary>
public class WeaponEnchantTable : Table<WeaponEnchantData>
{
    /// <summary>
    /// How many of the material in that slot (from 1) reaching that level takes, from the
    /// weapon's base count; 0 when the slot is not needed at that level.
    /// </summary>
    public static int GetMaterialCount(int slot, int enchant, int baseCount)
    {
        return Scale(GetData(enchant).MaterialFactors, slot, baseCount);
    }

    /// <summary>
    /// How many of the item in that slot (from 1) reaching that level takes, as for materials.
    /// </summary>
    public static int GetItemCount(int slot, int enchant, int baseCount)
    {
        return Scale(GetData(enchant).ItemFactors, slot, baseCount);
    }

    private static int Scale(int[] factors, int slot, int baseCount)
    {
        return slot <= factors.Length ? baseCount * factors[slot - 1] : 0;
    }
}
