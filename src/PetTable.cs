using System.Collections.Generic;

/// <summary>
/// The pets. The game loads it with the others; no code reads its rows beyond their id.
/// </summary>
public class PetTable : Table<PetData>
{
}

public class PetData : TableRow
{
    public PetData(Dictionary<string, object> row) : base(row)
    {
    }
}
