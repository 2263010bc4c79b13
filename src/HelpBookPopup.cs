/// <summary>
/// Help book opened from the settings; its prefab holds the pages.
/// </summary>
public class HelpBookPopup : PopupUI
{
}
