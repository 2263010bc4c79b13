/// <summary>
/// Table of UnitData rows; adds no members to its Table base.
/// </summary>
public class UnitTable : Table<UnitData>
{
}
