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
/// Tutorial step with a button: types out the current step's text; tapping it closes the guide and
/// runs the data's callback. The back key does not close it, so the step cannot be skipped.
/// </summary>
public class TutoriaButtonGuidePopup : PopupUI
{
    public TutorialButtonObject m_guideObject;
    TutoriaButtonGuidePopupData m_data;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        m_data = popupData as TutoriaButtonGuidePopupData;
        isAndroidBackButtonClose = false;
        if (m_guideObject)
        {
            m_guideObject.Show();
            m_guideObject.Show(DH_Singleton<TutorialManager>.Instance.tutorialData.descript, null);
        }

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
