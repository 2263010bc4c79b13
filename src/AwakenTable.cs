public class AwakenTable : Table<AwakenData>
{
    /// <summary>
    /// That awakening level of that character, or null past its last one.
    /// </summary>
    public static AwakenData GetData(int characterId, int level)
    {
        return Datas.Find(data => data.CharacterID == characterId && data.Level == level);
    }
}
