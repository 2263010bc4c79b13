/// <summary>
/// Data for the yes/no popup: the question and the texts of its two buttons.
/// </summary>
public class CommonYesNoPopupData : PopupData
{
    public CommonYesNoPopupData(string desc, string yesText, string noText)
    {
        this.desc = desc;
        this.yesText = yesText;
        this.noText = noText;
    }

    public string desc { get; protected set; }
    public string yesText { get; protected set; }
    public string noText { get; protected set; }
}

/// <summary>
/// Yes runs the OK action (onClickOK), no runs the cancel action (onClickCancel).
/// </summary>
public class CommonYesNoPopup : PopupUI
{
    public UILabel m_descLabel;
    public UILabel m_yesLabel;
    public UILabel m_noLabel;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as CommonYesNoPopupData;
        if (data)
        {
            SetLabel(m_descLabel, data.desc);
            SetLabel(m_yesLabel, data.yesText);
            SetLabel(m_noLabel, data.noText);
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}
