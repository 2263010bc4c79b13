using System.Collections.Generic;

/// <summary>
/// The tower floors. The game loads it with the others; no code reads its rows beyond their id.
/// </summary>
public class TowerTable : Table<TowerData>
{
}

public class TowerData : TableRow
{
    public TowerData(Dictionary<string, object> row) : base(row)
    {
    }
}
