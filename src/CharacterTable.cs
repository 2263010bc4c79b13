/// <summary>
/// Character base-stat rows; a saved character finds its row by id through GetData.
/// </summary>
public class CharacterTable : Table<CharacterData>
{
}
