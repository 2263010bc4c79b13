/// <summary>
/// Base of the data handed to a popup; tested with if (data) after an as-cast.
/// </summary>
public class PopupData : Nullable
{
}
