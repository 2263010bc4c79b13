/// <summary>
/// Roulette popup. While it spins, the back key only shows a warning (UIManager).
/// </summary>
public class RoulettePopup : PopupUI
{
    public bool isPlayRoulette { get; protected set; }

    public void ShowWarningPopup()
    {
        CommonMessagePopupData data = new CommonMessagePopupData("WARNING", LangPack.Get("RoulettePlayingDesc"), UIWidget.Pivot.Center);
        PopupUI.ShowPopup(PopupType.CommonMessagePopup, data);
    }
}
