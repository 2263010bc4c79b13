/// <summary>
/// Data for the help popup: the help text.
/// </summary>
public class HelpPopupData : PopupData
{
    public HelpPopupData(string desc)
    {
        this.desc = desc;
    }

    public string desc { get; protected set; }
}

public class HelpPopup : PopupUI
{
    public UILabel m_descLabel;

    /// <summary>
    /// The popup ignores the popupType and param arguments.
    /// </summary>
    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as HelpPopupData;
        // The as-cast gives null for missing or other data, and the Nullable bool test then leaves
        // the label untouched.
        if (data)
        {
            SetLabel(m_descLabel, data.desc);
        }

        // The base keeps the OK and cancel actions that the buttons run on close.
        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}
