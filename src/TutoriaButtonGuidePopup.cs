/// <summary>
/// Data for the button guide popup: what its button does (the tutorial's next step).
/// </summary>
public class TutoriaButtonGuidePopupData : PopupData
{
    public TutoriaButtonGuidePopupData(System.Action callback)
    {
        this.callback = callback;
    }

    public System.Action callback { get; protected set; }
}

/// <summary>
/// Tutorial step with a button: tapping it closes the guide and runs the data's callback. The back
/// key does not close it, so the step cannot be skipped.
/// </summary>
public class TutoriaButtonGuidePopup : PopupUI
{
    TutoriaButtonGuidePopupData m_data;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        m_data = popupData as TutoriaButtonGuidePopupData;
        isAndroidBackButtonClose = false;

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }

    public void onClickButton()
    {
        HideUI();
        if (m_data && m_data.callback != null)
        {
            m_data.callback();
        }
    }
}
