/// <summary>
/// Table of WeaponData rows; adds no members to its Table base.
/// </summary>
public class WeaponTable : Table<WeaponData>
{
}
