using System.Collections.Generic;

/// <summary>
/// A reward box; what it gives is in BoxRewardTable.
/// </summary>
public class BoxData : TableRow
{
    public BoxType type;
    public string IconFileName;

    public BoxData(Dictionary<string, object> row) : base(row)
    {
        type = Enum<BoxType>("type");
        IconFileName = Str("IconFileName");
    }

    public string name
    {
        get { return Text("name"); }
    }
}
