using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A material that recipes and weapon enchants take.
/// </summary>
public class MaterialData : TableRow
{
    public string IconFileName;
    public Color BgColor;
    private string m_nameKey;

    public MaterialData(Dictionary<string, object> row) : base(row)
    {
        IconFileName = Str("IconFileName");
        BgColor = ColorOf("BgColor");
        m_nameKey = Str("name");
    }

    public string name
    {
        get { return LangPack.Get(m_nameKey); }
    }
}
