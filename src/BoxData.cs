using System.Collections.Generic;

/// <summary>
/// A reward box; what it gives is in BoxRewardTable.
/// </summary>
public class BoxData : TableRow
{
    public BoxType type;
    public string IconFileName;
    private string m_nameKey;

    public BoxData(Dictionary<string, object> row) : base(row)
    {
        type = Enum<BoxType>("type");
        IconFileName = Str("IconFileName");
        m_nameKey = Str("name");
    }

    public string name
    {
        get { return LangPack.Get(m_nameKey); }
    }
}
