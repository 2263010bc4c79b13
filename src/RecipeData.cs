using System.Collections.Generic;

/// <summary>
/// What making a weapon costs: gold and MaterialValues[i] of material MaterialIDs[i].
/// </summary>
public class RecipeData : TableRow
{
    public int PriceGold;
    public int[] MaterialIDs;
    public int[] MaterialValues;

    public RecipeData(Dictionary<string, object> row) : base(row)
    {
        PriceGold = Int("PriceGold");
        MaterialIDs = Ints("MaterialIDs");
        MaterialValues = Ints("MaterialValues");
    }
}
