/// <summary>
/// Holds the SkillData rows read from Resources/Table/Skill.json, looked up by id.
/// </summary>
public class SkillTable : Table<SkillData>
{
}
