/// <summary>
/// Explains why the storage permission is asked; closing it lets the opener request it (through
/// onDestoryCallback).
/// </summary>
public class PermissionPopup : PopupUI
{
    public UILabel m_descLabel;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        SetLabel(m_descLabel, LangPack.Get("PermissionDesc"));

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}
