/// <summary>
/// Tower entry popup; the back key leaves it for the Lobby (UIManager).
/// </summary>
public class TowerEnterPopup : PopupUI
{
}
