/// <summary>
/// Tower result popup; the back key leaves it for the Lobby (UIManager).
/// </summary>
public class TowerResultPopup : PopupUI
{
}
