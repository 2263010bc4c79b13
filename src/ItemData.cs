using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item, such as the stones a weapon enchant may take. IconFileName is its small icon,
/// ImageFileName its picture in a purchase result.
/// </summary>
public class ItemData : TableRow
{
    public string IconFileName;
    public string ImageFileName;
    public Color BgColor;
    private string m_nameKey;

    public ItemData(Dictionary<string, object> row) : base(row)
    {
        IconFileName = Str("IconFileName");
        ImageFileName = Str("ImageFileName");
        BgColor = ColorOf("BgColor");
        m_nameKey = Str("name");
    }

    public string name
    {
        get { return LangPack.Get(m_nameKey); }
    }
}
