/*
 * Tests of the popup stack and the back key load the lobby through Host, which steps frames,
 * presses keys and pauses the app, and then inspect PopupUI.popupStack and the scene manager.
 * PopupTest builds the toggle-button children that popup prefabs expect. PopupTests adds Back,
 * which presses Escape and steps a frame, and Push, which puts a made popup straight onto the
 * stack. The tests cover quitting from the lobby, the depth of each popup type, camera
 * letterboxing, and routing of the back key by the top popup or by the scene. They also cover the
 * return to the title scene after a long pause.
 */
using System;
using Object = UnityEngine.Object;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// What a popup prefab holds, for the popup tests.
/// </summary>
public abstract class PopupTest : GameTest
{
    /// <summary>
    /// Makes a dhToggleButtonsB under parent and gives it count sprite children as its select
    /// objects, one new child each, so a popup that switches tabs has something to select.
    /// </summary>
    protected static dhToggleButtonsB Toggles(Component parent, int count)
    {
        var toggles = Child<dhToggleButtonsB>(parent);
        toggles.m_selectObjects = new GameObject[count];
        for (int i = 0; i < count; i++)
            toggles.m_selectObjects[i] = Child<UISprite>(toggles).gameObject;
        return toggles;
    }
}

public class PopupTests : PopupTest
{
    /// <summary>
    /// A roulette that marks itself as spinning in Awake, so back-key handling can be checked while
    /// a spin is running.
    /// </summary>
    class SpinningRoulette : RoulettePopup
    {
        void Awake()
        {
            isPlayRoulette = true;
        }
    }

    static void Back()
    {
        Host.PressKey(KeyCode.Escape);
        // The 0.1 s step gives an Update the chance to handle the key press.
        Host.Step(0.1f);
    }

    static T Push<T>() where T : PopupUI
    {
        // Adds the popup to the stack directly, without going through ShowPopup.
        var popup = Make<T>();
        PopupUI.popupStack.Add(popup);
        return popup;
    }

    [Fact]
    public void PopupBackKeyAsksToQuitThenClosesOrQuits()
    {
        LoadScene("Lobby");
        Back();
        var quit = Top<QuitPopup>();
        // The second Back closes the quit prompt, and the extra step lets it be destroyed.
        Back();
        Host.Step(0.1f);
        Assert.Empty(PopupUI.popupStack);
        // A destroyed Unity object converts to false, so this checks that the popup is gone and
        // not just hidden.
        Assert.False(quit);
        // A third Back asks again, and quitting is requested only after yes is pressed.
        Back();
        Assert.False(Host.QuitRequested);
        Top<QuitPopup>().onClickYes();
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PopupEveryTypeOpensAsItsViewAboveTheOneBelow()
    {
        Lobby();
        foreach (PopupType type in Enum.GetValues(typeof(PopupType)))
        {
            var popup = PopupUI.ShowPopup(type);
            Assert.Equal(type.ToString(), popup.GetType().Name);
            // Depth rises by 10 for each type value: a type with value 3 gets a LowDepth of 130.
            Assert.Equal(100 + 10 * (int)type, popup.LowDepth);
        }
        string ran = "";
        // Cancel runs only the no callback, so ran ends as "no" and never contains "yes".
        PopupUI.ShowPopup(PopupType.CommonYesNoPopup, null, () => ran += "yes", () => ran += "no").onClickCancel();
        PopupUI.HidePopup();
        Assert.Equal("no", ran);
        // After the cancel and HidePopup, the stack holds one fewer popup than there are types.
        Assert.Equal(Enum.GetValues(typeof(PopupType)).Length - 1, PopupUI.popupStack.Count);
    }

    [Fact]
    public void PopupRootLetterboxesEveryCameraAndGrowsOnNarrowScreens()
    {
        // A 4:3 screen is narrower than the layout, so the UI is letterboxed top and bottom.
        Host.SetScreen(1024, 768);
        Camera game = null;
        // The load callback gives the scene's UIManager an extra game camera, which should receive
        // the same rect.
        LoadScene("Lobby", () => Object.FindObjectOfType<UIManager>().cameras = new[] { game = Make<Camera>() });
        // The view takes 0.751 of the height and is centred, so y = (1 − 0.751) / 2.
        Assert.Equal(new Rect(0f, (1f - 0.751f) / 2, 1f, 0.751f), UIManager.Instance.uiCamera.rect);
        Assert.Equal(UIManager.Instance.uiCamera.rect, game.rect);
        // On the narrow screen the root's manual height grows to 852; on the wide screen below it
        // stays 640.
        Assert.Equal(852, UIManager.Instance.uiRoot.manualHeight);

        Host.Reset();
        Host.SetScreen(2272, 960);
        LoadScene("Lobby");
        // A 2272×960 screen is wider than the layout, so the view is pillarboxed: width 0.75, with
        // 0.125 on each side.
        Assert.Equal(new Rect(0.125f, 0f, 0.75f, 1f), UIManager.Instance.uiCamera.rect);
        Assert.Equal(640, UIManager.Instance.uiRoot.manualHeight);
    }

    [Fact]
    public void PopupBackKeyFollowsTheTopPopup()
    {
        Lobby();
        CommonIndicatorManager.Show();
        // With the loading indicator showing, Back opens no quit prompt.
        Back();
        CommonIndicatorManager.Hide();
        Assert.Empty(PopupUI.popupStack);

        PopupUI.ShowPopup(PopupType.TutorialTouchGuidePopup);
        // The touch guide ignores Back and stays on top.
        Back();
        Top<TutorialTouchGuidePopup>();

        var spinning = Push<SpinningRoulette>();
        // While the roulette spins, Back shows a message above it instead of closing it; the next
        // Back removes only that message.
        Back();
        Top<CommonMessagePopup>();
        Assert.Contains(spinning, PopupUI.popupStack);
        Back();
        Assert.Same(spinning, Top());

        // A roulette that is not spinning closes on Back, which leaves the spinning one on top.
        Push<RoulettePopup>();
        Back();
        Assert.Same(spinning, Top());

        SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.Challenge);
        // Back on a tower result during the Challenge scene returns to the lobby.
        Push<TowerResultPopup>();
        Back();
        Assert.Equal(SceneTransitionManager.Scene.Lobby, SceneTransitionManager.Instance.scene);
    }

    [Fact]
    public void PopupBackKeyWithoutPopupsFollowsTheScene()
    {
        Lobby();
        SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.Challenge);
        // With no popups open, Back in Challenge asks first, and OK goes to the lobby.
        Back();
        Top<CommonYesNoPopup>().onClickOK();
        Assert.Equal(SceneTransitionManager.Scene.Lobby, SceneTransitionManager.Instance.scene);

        Host.Step(0.1f);
        // Back in WeaponFactory goes to the lobby without asking.
        SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.WeaponFactory);
        Back();
        Assert.Empty(PopupUI.popupStack);
        Assert.Equal(SceneTransitionManager.Scene.Lobby, SceneTransitionManager.Instance.scene);
    }

    [Fact]
    public void PopupResumeAfterMoreThanFiveMinutesReturnsToTitle()
    {
        Lobby();
        // An empty Title scene is registered so the return to the title has a scene to load.
        Host.RegisterScene("Title", () => { });
        Host.Pause(true);
        // Pausing schedules exactly one notification.
        Assert.Single(UM_NotificationController.Instance.ScheduledNotifications);
        // A resume 4 minutes after the last connection stays in the lobby; 6 minutes goes to the
        // title and logs the user out.
        SMUser.Instance.LastConnectTime = DateTime.Now.AddMinutes(-4);
        Host.Pause(false);
        Assert.Equal("Lobby", SceneManager.GetActiveScene().name);

        Host.Pause(true);
        SMUser.Instance.LastConnectTime = DateTime.Now.AddMinutes(-6);
        Host.Pause(false);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.False(SMUser.IsLogin);
    }
}
