using System.Collections.Generic;

public class ShopTable : Table<ShopData>
{
    /// <summary>
    /// The offers of that tab, as a new list.
    /// </summary>
    public static List<ShopData> GetData(ShopData.Type type)
    {
        return Datas.FindAll(data => data.type == type);
    }

    /// <summary>
    /// The offers of that one-time purchase, as a new list.
    /// </summary>
    public static List<ShopData> GetData(ShopData.ExtraType extra)
    {
        return Datas.FindAll(data => data.extraType == extra);
    }
}
