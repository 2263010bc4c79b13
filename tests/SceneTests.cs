/*
 * Drives the game's startup and scene-change flow through the test host. Setup registers a fade
 * prefab and empty target scenes. Each test builds a scene's UI by hand inside a load callback,
 * then advances simulated time with Host.Step or Host.Run. It then checks the active scene, the
 * touch state, saved prefs and the plugin calls that were recorded. Tween builds the TweenAlpha
 * objects the scene scripts drive, and can log each finish with its tweenFactor so the order of
 * fades can be asserted as a list. Setup must run first in every test because it clears the
 * recorded calls and supplies the SceneTransitionManager prefab.
 */
using System.Collections.Generic;
using IgaworksUnityAOS;
using SA.Common.Pattern;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : GameTest
{
    /// <summary>
    /// Builds a 0-to-1 alpha tween lasting half a second on a new object. When log is given, each
    /// finish appends the name and the factor at that moment, so a forward play logs "Name:1" and a
    /// reverse play logs "Name:0".
    /// </summary>
    static TweenAlpha Tween(string name, bool active, GameObject parent = null, List<string> log = null)
    {
        var go = new GameObject(name);
        // Unity objects convert to bool, so a null parent skips parenting and leaves the object at
        // the scene root.
        if (parent)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        var tween = go.AddComponent<TweenAlpha>();
        tween.from = 0f;
        tween.to = 1f;
        tween.duration = 0.5f;
        if (log != null)
            tween.AddOnFinished(() => log.Add(name + ":" + tween.tweenFactor));
        return tween;
    }

    // The scene fade prefab (with a wind spine when given its skeleton) and the scenes the game loads next, empty.
    static void Setup(SkeletonDataAsset wind = null)
    {
        IgaworksUnityPluginAOS.Calls.Clear();
        // The factory builds a fresh manager each time the prefab is instantiated, with its fade
        // tween disabled at start.
        Host.RegisterPrefab("SM/SceneTransitionManager", () =>
        {
            var manager = new GameObject().AddComponent<SceneTransitionManager>();
            manager.m_tweenAlpha = Tween("Fade", true, manager.gameObject);
            manager.m_tweenAlpha.enabled = false;
            if (wind != null)
            {
                // The wind spine is wired only when a skeleton is passed; otherwise the field is
                // left unset.
                manager.m_windSpine = Child<SkeletonAnimation>(manager);
                manager.m_windSpine.skeletonDataAsset = wind;
                manager.m_windSpine.gameObject.SetActive(false);
            }
            return manager.gameObject;
        });
        // The target scenes register empty loaders, so tests only check which scene became active.
        foreach (string scene in new[] { "Title", "Lobby", "Prologue", "Factory" })
            Host.RegisterScene(scene, () => { });
    }

    // Title as the scene holds it: the background fade shows the logo, the logo's fade lets taps through.
    static TitleUI BuildTitle()
    {
        TitleUI title = null;
        // title is assigned inside the loader callback, so it holds a value only once LoadScene
        // has run that callback.
        LoadScene("Title", () =>
        {
            title = Make<TitleUI>();
            // BG starts active and plays at once, while the logo starts inactive; both finish
            // handlers are the title's own methods.
            TweenAlpha bg = Tween("BG", true), logo = Tween("Logo", false);
            title.m_logoObject = logo.gameObject;
            bg.AddOnFinished(title.FinishedBGTweenAlpha);
            logo.AddOnFinished(title.FinishedLogoTweenAlpha);
        });
        return title;
    }

    static string ActiveScene()
    {
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void SplashFadesLogosInOrderThenLoadsTitle()
    {
        Setup();
        var log = new List<string>();
        Camera camera = null;
        // With this wide screen, the assertion below expects the camera rect centred, with 0.125
        // trimmed from each side and a width of 0.75.
        Host.SetScreen(2272, 960);
        Host.RegisterScene("Splash", () =>
        {
            var splash = Make<SplashUI>();
            camera = splash.uiCamera = Make<Camera>();
            splash.m_lornerenLogoObject = new GameObject("Lorneren");
            splash.m_lornerenLogoObject.SetActive(false);
            splash.m_logo1 = Tween("Logo1", false, null, log);
            splash.m_logo2 = Tween("Logo2", true, splash.m_lornerenLogoObject, log);
            splash.m_logo2BG = Tween("Logo2BG", true, splash.m_lornerenLogoObject);
        });
        SceneManager.LoadScene("Splash");
        Host.Run(1.2f);
        Assert.Equal(new Rect(0.125f, 0f, 0.75f, 1f), camera.rect);
        Assert.Contains("Common.startSession", IgaworksUnityPluginAOS.Calls);
        Assert.True(Singleton<UM_GameServiceManager>.Instance.IsConnected);
        // The extra 2 seconds let both logos fade in and back out before Title loads.
        Host.Run(2f);
        // Logo1 finishes both ways before Logo2 starts; Logo2BG has no log, so it never appears
        // here.
        Assert.Equal(new[] { "Logo1:1", "Logo1:0", "Logo2:1", "Logo2:0" }, log);
        Assert.Equal("Title", ActiveScene());
    }

    [Fact]
    public void TitleStartsServicesAndFirstTapGoesToPrologue()
    {
        Setup();
        TitleUI title = BuildTitle();
        // One step gives the title its first frame, where the permission popup must be the only
        // popup.
        Host.Step(0.1f);
        Assert.IsType<PermissionPopup>(Assert.Single(PopupUI.popupStack));
        // Hiding the popup lets startup continue; the 1.1-second run then covers the background
        // and logo fades.
        PopupUI.HidePopup();
        Host.Run(1.1f);
        Assert.True(UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE));
        Assert.True(SoundManager.instance.bgmSource.isPlaying);
        Assert.Contains("LiveOps.showPopUp noticebanner", IgaworksUnityPluginAOS.Calls);
        bool saved = false;
        // A successful save right after startup shows the cloud service is already usable.
        Singleton<CloudManager>.Instance.SaveData(CloudManager.DataType.Slot_1, "x", (ok, data) => saved = ok);
        Assert.True(saved);

        // With no prologue key saved, the tap takes the first-run path; touch stays off while the
        // transition runs.
        title.onClick();
        Assert.False(SMUser.TouchEnabled);
        Host.Run(1f);
        Assert.Equal("Prologue", ActiveScene());
        Assert.True(PlayerPrefs.HasKey(TitleUI.SAVE_PROLOGUE_KEY));
        Assert.Equal(2000, Wealth.Instance.Gold);
        Assert.True(SMUser.TouchEnabled);
    }

    [Fact]
    public void TitleIgnoresTapBeforeLogoFinished()
    {
        Setup();
        TitleUI title = BuildTitle();
        Host.Step(0.1f);
        // The tap at 0.1 seconds comes before the logo fade finishes, so it is dropped and is not
        // replayed later.
        title.onClick();
        Host.Run(1.5f);
        Assert.Equal("Title", ActiveScene());
        Assert.False(PlayerPrefs.HasKey(TitleUI.SAVE_PROLOGUE_KEY));
    }

    [Fact]
    public void TitleSecondRunAsksNoPermissionAndGoesToLobby()
    {
        Setup();
        // Granting the permission and setting the prologue key beforehand takes the returning
        // path: no popup, and the tap goes to Lobby.
        UniAndroidPermission.RequestPremission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
        PlayerPrefs.SetInt(TitleUI.SAVE_PROLOGUE_KEY, 1);
        TitleUI title = BuildTitle();
        Host.Run(1.2f);
        Assert.Empty(PopupUI.popupStack);
        title.onClick();
        Host.Run(1f);
        Assert.Equal("Lobby", ActiveScene());
    }

    [Fact]
    public void TitleShowsNoticeBannerOnce()
    {
        Setup();
        BuildTitle();
        Host.Run(0.2f);
        // A second resource request after the banner has shown must not show it again.
        IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
        Host.Run(0.2f);
        Assert.Single(IgaworksUnityPluginAOS.Calls.FindAll(c => c == "LiveOps.showPopUp noticebanner"));
    }

    [Fact]
    public void PrologueShowsLayersInTurnThenLogoThenLobby()
    {
        Setup();
        var log = new List<string>();
        // BGM is started first so the test can check that the prologue's fade-out sound stops it.
        SoundManager.instance.PlayBgm(SoundManager.SoundType.bgm, "bgm_title", 1f);
        LoadScene("Prologue", () =>
        {
            var prologue = Make<PrologueUI>();
            prologue.m_layers = new PrologueLayer[2];
            for (int i = 0; i < 2; i++)
            {
                TweenAlpha tween = Tween("Layer" + i, false, null, log);
                // Layers start disabled so the prologue script decides when each one plays.
                tween.enabled = false;
                prologue.m_layers[i] = tween.gameObject.AddComponent<PrologueLayer>();
                prologue.m_layers[i].Index = i + 1;
                prologue.m_layers[i].m_tween = tween;
            }
            var last = new GameObject("Last").AddComponent<UISprite>().gameObject.AddComponent<TweenHeight>();
            last.enabled = false;
            last.AddOnFinished(() => log.Add("Last"));
            last.AddOnFinished(prologue.FinishedTweenHeight);
            prologue.m_lastTweenHeight = new[] { last };
            prologue.m_fadeOutSound = prologue.gameObject.AddComponent<FadeOutSound>();
            prologue.m_logoTweenAlpha = Tween("Logo", false, null, log);
            prologue.m_logoTweenAlpha.AddOnFinished(prologue.FinishedLogoTweenAlpha);
        });
        Host.Run(5.5f);
        // Layer0 plays in and back out, Layer1 only in, then the height tween and the logo follow;
        // Lobby loads only after the further 1.7 seconds.
        Assert.Equal(new[] { "Layer0:1", "Layer0:0", "Layer1:1", "Last", "Logo:1" }, log);
        Assert.False(SoundManager.instance.bgmSource.isPlaying);
        Assert.Equal("Prologue", ActiveScene());
        Host.Run(1.7f);
        Assert.Equal("Lobby", ActiveScene());
    }

    [Fact]
    public void TransitionFadesToMappedSceneAndSavesConnectTime()
    {
        Setup();
        bool hidden = false;
        // Awaken leads to the Factory scene, and the third argument runs once the fade has
        // cleared.
        SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.Awaken, null, () => hidden = true);
        Assert.False(SMUser.TouchEnabled);
        Host.Run(1.2f);
        Assert.Equal(("Factory", true), (ActiveScene(), hidden));
        Assert.True(SMUser.TouchEnabled);
        // A factor of 0 shows the fade has fully cleared after hiding.
        Assert.Equal(0f, SceneTransitionManager.Instance.m_tweenAlpha.tweenFactor);
        Assert.True(PlayerPrefs.HasKey(Config.SAVE_LAST_CONNECT_TIME_KEY));
    }

    [Fact]
    public void TransitionCallsBackOnceAndKeepsTouchOffUntilHide()
    {
        Setup();
        int calls = 0;
        var stm = SceneTransitionManager.Instance;
        // Without a hidden callback, the manager stays up until Hide is called, and touch stays
        // off until then.
        stm.Show(SceneTransitionManager.Scene.Lobby, () => calls++);
        Host.Run(1f);
        Assert.Equal(1, calls);
        Assert.False(SMUser.TouchEnabled);
        stm.Hide();
        Host.Run(1f);
        Assert.Equal(1, calls);
        Assert.True(SMUser.TouchEnabled);
        // This path saves no connect time, unlike the Awaken transition above.
        Assert.False(PlayerPrefs.HasKey(Config.SAVE_LAST_CONNECT_TIME_KEY));
    }

    [Fact]
    public void TransitionWindCallsBackOnSpineComplete()
    {
        var wind = new SkeletonDataAsset();
        wind.AddAnimation("animation", 1f);
        Setup(wind);
        int calls = 0;
        var stm = SceneTransitionManager.Instance;
        // With wind, the callback waits for the one-second spine animation to complete: not yet at
        // 0.7 seconds, done by 1.2.
        stm.Show(() => calls++, true);
        Host.Run(0.7f);
        Assert.Equal(0, calls);
        Host.Run(0.5f);
        Assert.Equal(1, calls);
        stm.Hide();
        Host.Run(0.6f);
        // The second Show gets a new lambda, so calls staying at 1 shows the first callback did
        // not fire again.
        stm.Show(() => { }, true);
        Host.Run(1.2f);
        Assert.Equal(1, calls);
    }
}
