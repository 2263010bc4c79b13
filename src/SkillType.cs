/// <summary>
/// What a weapon skill raises.
/// </summary>
public enum SkillType
{
    Attack,
    Critical,
}
