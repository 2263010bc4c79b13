using System.Collections.Generic;

/// <summary>
/// A potion: one use runs for Duration seconds. Skin is the potion button's skeleton skin.
/// </summary>
public class PotionData : TableRow
{
    public string IconFileName;
    public string Skin;
    public float Duration;
    private string m_nameKey;

    public PotionData(Dictionary<string, object> row) : base(row)
    {
        IconFileName = Str("IconFileName");
        Skin = Str("Skin");
        Duration = Float("Duration");
        m_nameKey = Str("name");
    }

    public string name
    {
        get { return LangPack.Get(m_nameKey); }
    }
}
