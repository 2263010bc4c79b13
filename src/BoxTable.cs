/// <summary>
/// Box rows; a saved box finds its row by id through GetData.
/// </summary>
public class BoxTable : Table<BoxData>
{
}
