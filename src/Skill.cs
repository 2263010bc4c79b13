using System;
using System.Collections.Generic;

/// <summary>
/// A skill rolled on a weapon: its kind (SkillTable), the value it applies and its chance.
/// </summary>
public class Skill : Nullable
{
    private float m_chance;

    public SkillData SkillData { get; private set; }
    public float Value { get; private set; }

    public Skill(SkillData data, float value, float chance)
    {
        SkillData = data;
        Value = value;
        m_chance = chance;
    }

    /// <summary>
    /// Load path: the keys match GetSaveData. A whole float comes back from MiniJSON as long, so
    /// numbers are converted rather than unboxed.
    /// </summary>
    public Skill(Dictionary<string, object> dict)
    {
        SkillData = SkillTable.GetData((int)(long)dict["ID"]);
        Value = Convert.ToSingle(dict["Value"]);
        m_chance = Convert.ToSingle(dict["Chance"]);
    }

    public Dictionary<string, object> GetSaveData()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("ID", SkillData.id);
        dict.Add("Value", Value);
        dict.Add("Chance", m_chance);
        return dict;
    }
}
