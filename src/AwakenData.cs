using System.Collections.Generic;

/// <summary>
/// One awakening level of a character: its looks and name at that level, the gold reaching it
/// costs, and the stats the awakenings up to it add in total.
/// </summary>
public class AwakenData : TableRow
{
    public int CharacterID;
    public int Level;
    public string Model;
    public string Skin;
    public string Aura;
    public int Price;
    public long TotalAttack;
    public float TotalAttackSpeed;
    public long TotalHP;
    public float TotalCriticalDamage;
    public float TotalCriticalRate;

    public AwakenData(Dictionary<string, object> row) : base(row)
    {
        CharacterID = Int("CharacterID");
        Level = Int("Level");
        Model = Str("Model");
        Skin = Str("Skin");
        Aura = Str("Aura");
        Price = Int("Price");
        TotalAttack = Long("TotalAttack");
        TotalAttackSpeed = Float("TotalAttackSpeed");
        TotalHP = Long("TotalHP");
        TotalCriticalDamage = Float("TotalCriticalDamage");
        TotalCriticalRate = Float("TotalCriticalRate");
    }

    public string name
    {
        get { return Text("name"); }
    }

    public string descript
    {
        get { return Text("descript"); }
    }
}
