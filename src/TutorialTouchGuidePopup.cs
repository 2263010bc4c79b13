/// <summary>
/// Data for the touch guide popup: the tutorial step to show.
/// </summary>
public class TutorialTouchGuidePopupData : PopupData
{
    public TutorialTouchGuidePopupData(TutorialData data)
    {
        tutorialData = data;
    }

    public TutorialData tutorialData { get; protected set; }
}

/// <summary>
/// Guide of a touch step: types out the step's text; the touch itself is handled by the screen
/// being guided. TutorialManager keeps it and reuses it for later steps, and the back key does not
/// close it.
/// </summary>
public class TutorialTouchGuidePopup : PopupUI
{
    public TutorialButtonObject m_guideObject;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as TutorialTouchGuidePopupData;
        isAndroidBackButtonClose = false;
        if (data)
        {
            SetTutorial(data.tutorialData);
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }

    public void SetTutorial(TutorialData data)
    {
        if (m_guideObject)
        {
            m_guideObject.Show();
            m_guideObject.Show(data.descript, null);
        }
    }
}
