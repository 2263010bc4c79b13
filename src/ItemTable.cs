/// <summary>
/// Holds the ItemData rows: each item's icon, background colour and name.
/// </summary>
public class ItemTable : Table<ItemData>
{
}
