using System.Collections.Generic;

/// <summary>
/// The character's stat enchants: the row of a level holds what that level adds to each stat.
/// </summary>
public class EnchantTable : Table<EnchantData>
{
}

public class EnchantData : TableRow
{
    public long Attack;
    public float AttackSpeed;
    public long HP;
    public float CriticalDamage;
    public float CriticalRate;

    public EnchantData(Dictionary<string, object> row) : base(row)
    {
        Attack = Long("Attack");
        AttackSpeed = Float("AttackSpeed");
        HP = Long("HP");
        CriticalDamage = Float("CriticalDamage");
        CriticalRate = Float("CriticalRate");
    }
}
