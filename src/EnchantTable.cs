using System.Collections.Generic;

/// <summary>
/// The character's stat enchant levels. The game loads it with the others; no code reads its rows beyond their id.
/// </summary>
public class EnchantTable : Table<EnchantData>
{
}

public class EnchantData : TableRow
{
    public EnchantData(Dictionary<string, object> row) : base(row)
    {
    }
}
