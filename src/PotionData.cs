using System.Collections.Generic;

/// <summary>
/// A potion: one use runs for Duration seconds. Skin is the potion button's skeleton skin.
/// </summary>
public class PotionData : TableRow
{
    public string IconFileName;
    public string Skin;
    public float Duration;

    public PotionData(Dictionary<string, object> row) : base(row)
    {
        IconFileName = Str("IconFileName");
        Skin = Str("Skin");
        Duration = Float("Duration");
    }

    public string name
    {
        get { return Text("name"); }
    }
}
