using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An item, such as the stones a weapon enchant may take.
/// </summary>
public class ItemData : TableRow
{
    public string IconFileName;
    public Color BgColor;

    public ItemData(Dictionary<string, object> row) : base(row)
    {
        IconFileName = Str("IconFileName");
        BgColor = ColorOf("BgColor");
    }

    public string name
    {
        get { return Text("name"); }
    }
}
