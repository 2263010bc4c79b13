/// <summary>
/// Holds the MaterialData rows: each material's icon, background colour and name.
/// </summary>
public class MaterialTable : Table<MaterialData>
{
}
