/*
 * Drives TutorialManager through its guide popups. Start loads the lobby, registers both guide
 * prefabs, each with a guide object that has a typewriter, and shows the first guide. Finish
 * advances one step: on a button step it presses the popup's button, and otherwise it calls Next.
 * The tests check the saved checkpoint, the rewards given along the way, where the tutorial
 * resumes after a login, and that the make-weapon and tower-move guides show once.
 */
using System;
using UnityEngine;
using Xunit;

public class PopupTutorialTests : PopupTest
{
    static TutorialButtonObject Guide(Component popup)
    {
        // The guide needs a Typewriter child so the step text can type out into a label.
        var guide = Child<TutorialButtonObject>(popup);
        guide.m_typewriter = Child<Typewriter>(guide);
        return guide;
    }

    static TutorialManager Start()
    {
        Lobby();
        // Both prefab paths are registered before ShowTutorialGuidePopup, because that call loads
        // the guide for the first step.
        Host.RegisterPrefab("Popup/TutoriaButtonGuidePopup", () =>
        {
            var popup = Make<TutoriaButtonGuidePopup>();
            popup.m_guideObject = Guide(popup);
            return popup.gameObject;
        });
        Host.RegisterPrefab("Popup/TutorialTouchGuidePopup", () =>
        {
            var popup = Make<TutorialTouchGuidePopup>();
            popup.m_guideObject = Guide(popup);
            return popup.gameObject;
        });
        TutorialManager.Instance.ShowTutorialGuidePopup();
        return TutorialManager.Instance;
    }

    static void Finish(TutorialManager tutorial)
    {
        // A button step ends only through its popup's button, so it is pressed rather than Next
        // being called.
        if (tutorial.tutorialData.type == TutorialData.Type.ButtonTutorial)
            Top<TutoriaButtonGuidePopup>().onClickButton();
        else
            tutorial.Next();
    }

    [Fact]
    public void PopupTutorialStepsLeadToAutoAttackOfflineRewardAndAttendance()
    {
        var tutorial = Start();
        // Two hours offline, so an offline reward popup follows the last step.
        SMUser.Instance.LastConnectTime = DateTime.Now.AddHours(-2);
        for (int id = 1; id <= 9; id++)
        {
            Assert.Equal(id, tutorial.TutorialID);
            // The saved checkpoint is 0 for steps 1–3, 4 for steps 4–6 and 7 for steps 7–9; for
            // example, step 5 expects 4.
            Assert.Equal(id > 6 ? 7 : id > 3 ? 4 : 0, PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_KEY));
            Assert.IsType(tutorial.tutorialData.type == TutorialData.Type.ButtonTutorial ? typeof(TutoriaButtonGuidePopup) : typeof(TutorialTouchGuidePopup), Top());
            // Two seconds let the typewriter finish, so the single label holds the whole
            // description.
            Host.Run(2f);
            Assert.Equal(tutorial.tutorialData.descript, Assert.Single(Top().GetComponentsInChildren<UILabel>()).text);
            Assert.False(SMUser.AutoAttack);
            Finish(tutorial);
        }
        // After step 9 the checkpoint is 10 and auto attack turns on.
        Assert.Equal(10, PlayerPrefs.GetInt(Config.SAVE_TUTORIAL_KEY));
        Assert.True(SMUser.AutoAttack);
        // Closing the offline reward leaves only the attendance popup on the stack.
        Top<OfflineRewardPopup>().onClickOK();
        Host.Step(0.1f);
        Assert.IsType<AttendancePopup>(Assert.Single(PopupUI.popupStack));
    }

    [Fact]
    public void PopupTutorialTopsUpPotionAndBoxAndResumesAtItsCheckpoint()
    {
        Login();
        // Empties potion 1 so the tutorial's top-up shows as a count of 1.
        PotionManager.Instance.AddPotion(1, -PotionManager.Instance.GetPotion(1).count);
        var tutorial = Start();
        // After two steps the potion is topped up but no box has been given yet; steps 3 to 5 then
        // add one box 1.
        Finish(tutorial);
        Finish(tutorial);
        Assert.Equal(1, PotionManager.Instance.GetPotion(1).count);
        Assert.Equal(0, SMUser.Instance.GetBoxCount(1));
        for (int id = 3; id < 6; id++)
            Finish(tutorial);
        Assert.Equal(1, SMUser.Instance.GetBoxCount(1));
        Finish(tutorial);

        // Logging in again after step 6 resumes at checkpoint 7, with auto attack still off.
        Login();
        Assert.Equal(7, tutorial.TutorialID);
        Assert.False(SMUser.AutoAttack);
    }

    [Fact]
    public void PopupTutorialGuidesMakeWeaponThenTowerMoveOnce()
    {
        Lobby();
        var tutorial = TutorialManager.Instance;
        // The tower-move guide shows nothing until the make-weapon guide is done.
        tutorial.CheckTowerMoveTutorial();
        Assert.Empty(PopupUI.popupStack);
        tutorial.CheckMakeWeaponTutorial();
        var guide = Assert.IsType<TutorialTouchGuidePopup>(Assert.Single(PopupUI.popupStack));
        // Checking again and showing the factory guide add no second popup.
        tutorial.CheckMakeWeaponTutorial();
        tutorial.ShowMakeWeaponFactoryTutorialPopup();
        Assert.Same(guide, Assert.Single(PopupUI.popupStack));
        tutorial.CompleteMakeWeaponTutorial();
        tutorial.CheckMakeWeaponTutorial();
        Assert.Empty(PopupUI.popupStack);

        tutorial.CheckTowerMoveTutorial();
        Assert.Single(PopupUI.popupStack);
        tutorial.CompleteTowerMoveTutorial();
        // Once both are complete, no guide shows again even after a fresh login.
        Login();
        tutorial.CheckMakeWeaponTutorial();
        tutorial.CheckTowerMoveTutorial();
        Assert.Empty(PopupUI.popupStack);
    }
}
