using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Drives the setting popup the way a player would. Each test opens it from a prefab builder
/// registered with Host, clicks its toggles and buttons, and checks the result in sound, frame
/// rate, notifications, language, opened URLs, leaderboard, cloud backup and wealth. Hiding and
/// reopening the popup shows which choices were kept. Store, platform and language are switched
/// during a test and set back where later calls depend on them.
/// </summary>
public class PopupSettingTests : PopupTest
{
    /// <summary>
    /// The builder is registered again on each call, so a reopened popup is newly built and can
    /// only show kept choices by reading them back. The language toggle has five entries, because
    /// tests click it by a LangType value.
    /// </summary>
    static SettingPopup OpenSetting()
    {
        Host.RegisterPrefab("Popup/SettingPopup", () =>
        {
            var popup = Make<SettingPopup>();
            popup.m_bgmButtons = Toggles(popup, 2);
            popup.m_soundButtons = Toggles(popup, 2);
            popup.m_pushButtons = Toggles(popup, 2);
            popup.m_sleepButtons = Toggles(popup, 2);
            popup.m_langButtons = Toggles(popup, 5);
            popup.m_verLabel = Child<UILabel>(popup);
            popup.m_userIdLabel = Child<UILabel>(popup);
            popup.m_couponButtonObject = Child<UISprite>(popup).gameObject;
            return popup.gameObject;
        });
        return (SettingPopup)PopupUI.ShowPopup(PopupType.SettingPopup);
    }

    /// <summary>
    /// Also true when the SoundManager holds no AudioSource.
    /// </summary>
    static bool Silent()
    {
        return Array.TrueForAll(SoundManager.instance.GetComponentsInChildren<AudioSource>(), s => !s.isPlaying);
    }

    [Fact]
    public void PopupSettingTogglesTakeEffectAndAreKept()
    {
        Lobby();
        SoundManager.instance.PlayBgm(SoundManager.SoundType.bgm, "bgm_title", 1f);
        var popup = OpenSetting();
        Assert.Equal("VER." + Config.CURRENT_GAME_VERSION, popup.m_verLabel.text);
        Assert.Equal("USER ID : " + SystemInfo.deviceUniqueIdentifier, popup.m_userIdLabel.text);

        // Index 1 on the bgm, sound and push toggles switches them off. The looping "counting"
        // sound is started before sound goes off, so Silent also checks that a sound already
        // playing is stopped, not only new ones.
        popup.m_bgmButtons.onClickButton(1);
        Assert.False(SoundManager.instance.bgmSource.isPlaying);
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "counting", true);
        popup.m_soundButtons.onClickButton(1);
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "get_gold");
        Assert.True(Silent());
        popup.m_pushButtons.onClickButton(1);
        // Pausing is where notifications would be scheduled, so with push off the list stays
        // empty.
        Host.Pause(true);
        Assert.Empty(UM_NotificationController.Instance.ScheduledNotifications);
        // On the sleep toggle it is index 0 that turns sleep mode on, and that sets the frame rate
        // to Config.SLEEP_MODE_FRAME.
        popup.m_sleepButtons.onClickButton(0);
        Assert.Equal(Config.SLEEP_MODE_FRAME, Application.targetFrameRate);
        popup.m_langButtons.onClickButton((int)LangPack.LangType.JPN);
        Assert.Equal(LangPack.LangType.JPN, LangPack.langType);

        popup.HideUI();
        // After HideUI the new popup must show the same selections: 1, 1, 1 for the off choices, 0
        // for sleep, and JPN for language.
        popup = OpenSetting();
        Assert.Equal(new[] { 1, 1, 1, 0, (int)LangPack.LangType.JPN }, Array.ConvertAll(
            new[] { popup.m_bgmButtons, popup.m_soundButtons, popup.m_pushButtons, popup.m_sleepButtons, popup.m_langButtons }, t => t.SelectIndex));
        popup.m_bgmButtons.onClickButton(0);
        Assert.True(SoundManager.instance.bgmSource.isPlaying);
        popup.m_sleepButtons.onClickButton(1);
        // Sleep off gives 60 fps again.
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void PopupSettingLinksFollowPlatformStoreAndLanguage()
    {
        var popup = OpenSettingInLobby();
        Assert.True(popup.m_couponButtonObject.activeSelf);
        popup.onClickStore();
        Assert.Contains("play.google.com/store/apps/details", Host.LastUrl);
        popup.onClickMoreGames();
        Assert.Contains("play.google.com/store/apps/dev", Host.LastUrl);
        Config.store = Config.Store.oneStore;
        popup.onClickStore();
        // The store is set back before the check, so the rest of the test uses Google Play, which
        // the GameTest constructor set.
        Config.store = Config.Store.googlePlay;
        Assert.StartsWith("http://onesto.re/", Host.LastUrl);

        popup.onClickServiceCenter();
        // The service center link ends in languageSeq=2 with the starting language, 5 for CHI_T
        // and 1 for KOR. The terms page ends in termskr_en.php before the switch to Korean and
        // termskr.php after it.
        Assert.EndsWith("languageSeq=2", Host.LastUrl);
        popup.onClickTerms();
        Assert.EndsWith("termskr_en.php", Host.LastUrl);
        LangPack.ChangeLangType(LangPack.LangType.CHI_T);
        popup.onClickServiceCenter();
        Assert.EndsWith("languageSeq=5", Host.LastUrl);
        LangPack.ChangeLangType(LangPack.LangType.KOR);
        popup.onClickServiceCenter();
        Assert.EndsWith("languageSeq=1", Host.LastUrl);
        popup.onClickTerms();
        Assert.EndsWith("termskr.php", Host.LastUrl);

        // On iPhone the coupon button is hidden and the store link goes to the App Store.
        Host.SetPlatform(RuntimePlatform.IPhonePlayer);
        popup = OpenSetting();
        Assert.False(popup.m_couponButtonObject.activeSelf);
        popup.onClickStore();
        Assert.StartsWith("https://itunes.apple.com/app/", Host.LastUrl);
    }

    static SettingPopup OpenSettingInLobby()
    {
        Lobby();
        return OpenSetting();
    }

    [Fact]
    public void PopupSettingRankingSubmitsTheDpsThenShowsTheBoard()
    {
        var popup = OpenSettingInLobby();
        popup.onClickRaking();
        // The indicator stays up while the score is sent and is gone after one 0.1 s step. The
        // score on the board is the equipped character's DPS cast to long.
        Assert.True(CommonIndicatorManager.IsShowIndicator);
        Host.Step(0.1f);
        Assert.False(CommonIndicatorManager.IsShowIndicator);
        var score = UM_GameServiceManager.Instance.GetLeaderboard(Config.LEADERBOARD_DPS_RANKING).GetCurrentPlayerScore(UM_TimeSpan.ALL_TIME, UM_CollectionType.PUBLIC);
        Assert.Equal((long)SMUser.Instance.EquipCharacter.DPS, score.LongScore);
    }

    [Fact]
    public void PopupSettingBackupThenRestoreBringsBackProgressThroughTitle()
    {
        var popup = OpenSettingInLobby();
        // Restoring loads the Title scene. Without this empty builder SceneManager would log an
        // error and stay in the Lobby.
        Host.RegisterScene("Title", () => { });
        SA.Common.Pattern.Singleton<CloudManager>.Instance.init();
        long gold = Wealth.Instance.Gold;
        popup.onClickSave();
        Host.Step(0.1f);
        // Throws unless a CommonMessagePopup is on top after the backup.
        Top<CommonMessagePopup>();

        Wealth.Instance.AddGold(777);
        popup.onClickLoad();
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        // Restoring logs the player out on the Title scene. Logging in again reloads the profile,
        // so the 777 gold added after the backup is gone.
        Assert.False(SMUser.IsLogin);
        Login();
        Assert.Equal(gold, Wealth.Instance.Gold);
    }

    [Fact]
    public void PopupSettingOpensCouponAndHelpAndRunsTheTestHelpers()
    {
        var popup = OpenSettingInLobby();
        popup.onClickCoupon();
        Top<CouponPopup>();
        popup.onClickHelp();
        Top<HelpBookPopup>();

        long gold = Wealth.Instance.Gold, cash = Wealth.Instance.Cash;
        popup.onClickTempAddWealth();
        popup.onClickItem();
        popup.onClickMaterial();
        // Expected after the three helpers: gold up by 1,000,000, cash up by 10,000, item 2 at
        // 100, material 1 at 103 and material 3 at 100.
        Assert.Equal(gold + 1000000, Wealth.Instance.Gold);
        Assert.Equal(cash + 10000, Wealth.Instance.Cash);
        Assert.Equal(100, ItemManager.Instance.GetItemCount(2));
        Assert.Equal(103, InventoryManager.Instance.GetMaterialCount(1));
        Assert.Equal(100, InventoryManager.Instance.GetMaterialCount(3));

        // Reset asks the application to quit and deletes the saved gold key.
        popup.onClickReset();
        Assert.True(Host.QuitRequested);
        Assert.False(PlayerPrefs.HasKey(Config.SAVE_GOLD_KEY));
    }
}
