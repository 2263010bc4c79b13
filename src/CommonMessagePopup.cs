/// <summary>
/// Data for the message popup: a title and a message.
/// </summary>
public class CommonMessagePopupData : PopupData
{
    public CommonMessagePopupData(string title, string desc, UIWidget.Pivot pivot)
    {
        this.title = title;
        this.desc = desc;
    }

    /// <summary>
    /// Set by the constructor here and read by CommonMessagePopup to fill its labels.
    /// </summary>
    public string title { get; protected set; }
    public string desc { get; protected set; }
}

public class CommonMessagePopup : PopupUI
{
    public UILabel m_titleLabel;
    public UILabel m_descLabel;

    /// <summary>
    /// Fills the title and message labels only when the data is CommonMessagePopupData, then passes
    /// everything to the base popup; any other data leaves the labels as they were.
    /// </summary>
    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as CommonMessagePopupData;
        if (data)
        {
            SetLabel(m_titleLabel, data.title);
            SetLabel(m_descLabel, data.desc);
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}
