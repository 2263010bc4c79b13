using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics (singletons, PopupUI.popupStack, PlayerPrefs): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean Host and its own empty PlayerPrefs folder.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", GetType().Name + "-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        SMUser.TouchEnabled = true;
        SMUser.isShowAd = false;
        SMUser.IsLogin = false;
        SMUser.AutoAttack = false;
        Config.store = Config.Store.googlePlay;
        CommonIndicatorManager.Hide();
        LangPack.LoadLocalTable("Langs");
    }

    /// <summary>
    /// Loads the tables and the profile, as TitleUI does after the tap.
    /// </summary>
    protected static void Login()
    {
        SMUser.LoadStaticData();
        SMUser.Instance.LoadDatas();
    }

    /// <summary>
    /// Logs in and loads the lobby, where most tests start.
    /// </summary>
    protected static void Lobby()
    {
        Login();
        LoadScene("Lobby");
    }

    /// <summary>
    /// Loads a scene that the builder fills, as the engine loads one made in its editor; the UI
    /// root that popups open under is built first.
    /// </summary>
    protected static void LoadScene(string name, Action builder = null)
    {
        Host.RegisterScene(name, () =>
        {
            var ui = Make<UIManager>();
            ui.uiRoot = ui.gameObject.AddComponent<UIRoot>();
            ui.uiCamera = Make<Camera>("UICamera");
            ui.BackGround = new GameObject("BackGround");
            ui.ManualWidth = 1136;
            ui.ManualHeight = 640;
            if (builder != null)
                builder();
        });
        SceneManager.LoadScene(name);
    }

    /// <summary>
    /// A component on a new object, as a scene or prefab would hold it.
    /// </summary>
    protected static T Make<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// A component on a new object under the parent.
    /// </summary>
    protected static T Child<T>(Component parent) where T : Component
    {
        var c = Make<T>();
        c.transform.parent = parent.transform;
        return c;
    }

    /// <summary>
    /// A grid under the parent that lists PurchaseResultCells, as the reward popups hold it.
    /// </summary>
    protected static ScrollViewGrid RewardGrid(Component parent)
    {
        var grid = Child<ScrollViewGrid>(parent);
        var cell = Make<PurchaseResultCell>();
        cell.m_iconSprite = Child<UISprite>(cell);
        cell.m_valueLabel = Child<UILabel>(cell);
        grid.scrollViewItem = cell.gameObject;
        return grid;
    }

    /// <summary>
    /// A grid under the parent that lists ShopInfoCells, as the package info and offline reward
    /// popups hold it.
    /// </summary>
    protected static ScrollViewGrid InfoGrid(Component parent)
    {
        var grid = Child<ScrollViewGrid>(parent);
        var cell = Make<ShopInfoCell>();
        cell.m_iconSprite = Child<UISprite>(cell);
        cell.m_valueLabel = Child<UILabel>(cell);
        grid.scrollViewItem = cell.gameObject;
        return grid;
    }

    protected static PopupUI Top()
    {
        return PopupUI.popupStack[PopupUI.popupStack.Count - 1];
    }

    /// <summary>
    /// The top popup, which must be a T.
    /// </summary>
    protected static T Top<T>() where T : PopupUI
    {
        return Assert.IsType<T>(Top());
    }
}
