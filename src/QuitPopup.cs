using UnityEngine;

/// <summary>
/// Asks to leave the game: yes quits, no (onClickCancel) closes the popup.
/// </summary>
public class QuitPopup : PopupUI
{
    public void onClickYes()
    {
        HideUI();
        Application.Quit();
    }
}
