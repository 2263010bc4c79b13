using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A material that recipes and weapon enchants take.
/// </summary>
public class MaterialData : TableRow
{
    public string IconFileName;
    public Color BgColor;

    public MaterialData(Dictionary<string, object> row) : base(row)
    {
        IconFileName = Str("IconFileName");
        BgColor = ColorOf("BgColor");
    }

    public string name
    {
        get { return Text("name"); }
    }
}
