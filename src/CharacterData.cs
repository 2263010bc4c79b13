using System.Collections.Generic;

/// <summary>
/// A character's base stats, before its weapon, awakening and enchants. Its looks and name are
/// in its awakenings (AwakenTable), level 0 being the character before any awakening.
/// </summary>
public class CharacterData : TableRow
{
    public long Attack;
    public float AttackSpeed;
    public long HP;
    public float CriticalDamage;
    public float CriticalRate;

    public CharacterData(Dictionary<string, object> row) : base(row)
    {
        Attack = Long("Attack");
        AttackSpeed = Float("AttackSpeed");
        HP = Long("HP");
        CriticalDamage = Float("CriticalDamage");
        CriticalRate = Float("CriticalRate");
    }
}
