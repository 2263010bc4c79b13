using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A unit that the character fights: looks, name, skill name (a language key), stats and the
/// reward for defeating it (gold, and a box dropped at BoxDropRate). AttackSpeedPerSec is the
/// seconds between its attacks. Ids below 500 are training units.
/// </summary>
public class UnitData : TableRow
{
    public enum Type
    {
        Normal,
        Boss,
    }

    public Type type;
    public string Model;
    public string Skin;
    public string Aura;
    public string SkillName;
    public string HitSound;
    public long HP;
    public int Attack;
    public float AttackSpeedPerSec;
    public int RewardGold;
    public int BoxID;
    public float BoxDropRate;

    public UnitData(Dictionary<string, object> row) : base(row)
    {
        type = Enum<Type>("type");
        Model = Str("Model");
        Skin = Str("Skin");
        Aura = Str("Aura");
        SkillName = Str("SkillName");
        HitSound = Str("HitSound");
        HP = Long("HP");
        Attack = Int("Attack");
        AttackSpeedPerSec = Float("AttackSpeedPerSec");
        RewardGold = Int("RewardGold");
        BoxID = Int("BoxID");
        BoxDropRate = Float("BoxDropRate");
    }

    public string name
    {
        get { return Text("name"); }
    }

    /// <summary>
    /// Pays the reward for defeating the unit: its gold, and its box when the drop roll hits.
    /// isSave: whether the box store is saved at once.
    /// </summary>
    public void GetReward(bool isSave)
    {
        Wealth.Instance.AddGold(RewardGold);
        if (Random.value < BoxDropRate)
        {
            SMUser.Instance.AddBox(new Box(BoxTable.GetData(BoxID), BoxID, BoxRewardType.UnitDropRandom), isSave);
        }
    }
}
