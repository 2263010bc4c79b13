/// <summary>
/// Asks to confirm a purchase: the text, the price on the OK button; OK runs the purchase action.
/// </summary>
public class CommonConfirmGoldPopup : PopupUI
{
    public UILabel m_descLabel;
    public UILabel m_okLabel;
    public UILabel m_priceLabel;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as CommonConfirmGoldPopupData;
        if (data)
        {
            SetLabel(m_descLabel, data.desc);
            SetLabel(m_okLabel, data.okText);
            SetLabel(m_priceLabel, string.Format("{0}", data.value));
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}
