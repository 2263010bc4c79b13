/// <summary>
/// Holds the PotionData rows read from Resources/Table/Potion.json, looked up by id.
/// </summary>
public class PotionTable : Table<PotionData>
{
}
