using System.Collections.Generic;

/// <summary>
/// A skill kind: the stat it raises and how its value applies. descript is a format pattern
/// taking the value.
/// </summary>
public class SkillData : TableRow
{
    public SkillType skillType;
    public Lorneren.Operator Operator;

    public SkillData(Dictionary<string, object> row) : base(row)
    {
        skillType = Enum<SkillType>("skillType");
        Operator = Enum<Lorneren.Operator>("Operator");
    }

    public string descript
    {
        get { return Text("descript"); }
    }
}
