/// <summary>
/// Look of a damage number: a plain hit or a critical one.
/// </summary>
public enum DamageFont
{
    Normal,
    Critical,
}
