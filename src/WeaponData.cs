using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A weapon: its attack range, the skills it may roll (slot i: chance SkillGainRates[i], skill
/// SkillIDs[i], value and chance ranges), its recipe, what an enchant costs (gold, and per slot a
/// material or item whose count the enchant level scales), and the buffs owning it and enchanting
/// it to the top give (a skill and its value each).
/// </summary>
public class WeaponData : TableRow
{
    public string IconFileName;
    public Color BgColor;
    public int MinAttack;
    public int MaxAttack;
    public int RecipeID;
    public float[] SkillGainRates;
    public int[] SkillIDs;
    public float[] SkillMinValues;
    public float[] SkillMaxValues;
    public float[] SkillMinChances;
    public float[] SkillMaxChances;
    public int EnchantPrice;
    public float EnchantRate;
    public int[] EnchantMaterialIDs;
    public int[] EnchantMaterialCounts;
    public int[] EnchantItemIDs;
    public int[] EnchantItemValues;
    public int CollectBuffID;
    public float CollectBuffValue;
    public int EnchantBuffID;
    public float EnchantBuffValue;

    public WeaponData(Dictionary<string, object> row) : base(row)
    {
        IconFileName = Str("IconFileName");
        BgColor = ColorOf("BgColor");
        MinAttack = Int("MinAttack");
        MaxAttack = Int("MaxAttack");
        RecipeID = Int("RecipeID");
        SkillGainRates = Floats("SkillGainRates");
        SkillIDs = Ints("SkillIDs");
        SkillMinValues = Floats("SkillMinValues");
        SkillMaxValues = Floats("SkillMaxValues");
        SkillMinChances = Floats("SkillMinChances");
        SkillMaxChances = Floats("SkillMaxChances");
        EnchantPrice = Int("EnchantPrice");
        EnchantRate = Float("EnchantRate");
        EnchantMaterialIDs = Ints("EnchantMaterialIDs");
        EnchantMaterialCounts = Ints("EnchantMaterialCounts");
        EnchantItemIDs = Ints("EnchantItemIDs");
        EnchantItemValues = Ints("EnchantItemValues");
        CollectBuffID = Int("CollectBuffID");
        CollectBuffValue = Float("CollectBuffValue");
        EnchantBuffID = Int("EnchantBuffID");
        EnchantBuffValue = Float("EnchantBuffValue");
    }

    public string name
    {
        get { return Text("name"); }
    }

    public string descript
    {
        get { return Text("descript"); }
    }

    /// <summary>
    /// The buff that owning this weapon gives, e.g. "Attack +3".
    /// </summary>
    public string GetCollectBuffDesc()
    {
        return string.Format(SkillTable.GetData(CollectBuffID).descript, CollectBuffValue);
    }

    /// <summary>
    /// The buff that enchanting this weapon to the top level gives.
    /// </summary>
    public string Get20EnchantBuffDesc()
    {
        return string.Format(SkillTable.GetData(EnchantBuffID).descript, EnchantBuffValue);
    }
}
