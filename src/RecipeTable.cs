/// <summary>
/// Holds the RecipeData rows read from Resources/Table/Recipe.json, looked up by id.
/// </summary>
public class RecipeTable : Table<RecipeData>
{
}
