/*
 * Runs a settings popup. Its toggle rows read the stored music, sound, push, sleep and language
 * choices and write changes back, and its buttons open external pages, back up or restore the save
 * through a cloud slot, and grant resources for testing. SetPopupInfo sets each toggle to the
 * current stored value before wiring its OnChange handler, and then hands off to the base popup
 * setup. Save and load follow one path. When the game service is not connected, they call Connect
 * and subscribe a connected handler plus a shared disconnected handler, and whichever fires first
 * removes the pending subscriptions before anything else happens.
 */
using Spine.Unity;
using UnityEngine;

public class SettingPopup : PopupUI
{
    public GameObject m_layer;
    public UILabel m_verLabel;
    public UILabel m_userIdLabel;

    public void onClickTempAddWealth()
    {
        // Adds fixed amounts straight to the wallet on each click: 10000 cash and 1000000 gold,
        // with no cost and no check.
        Wealth.Instance.AddCash(10000);
        Wealth.Instance.AddGold(1000000);
    }

    public void onClickReset()
    {
        // Clears every PlayerPrefs key, including the music, sound and push flags this popup
        // reads, then quits so the next launch starts from empty prefs.
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    public void onClickItem()
    {
        // Grants 100 of item id 1 and 100 of item id 2 per click.
        DH_Singleton<ItemManager>.Instance.AddItem(1, 100);
        DH_Singleton<ItemManager>.Instance.AddItem(2, 100);
    }

    public void onClickMaterial()
    {
        // Walks every row of the material table, so each material id gets 100 more; an empty table
        // adds nothing.
        for (int i = 0; i < MaterialTable.Datas.Count; i++)
        {
            DH_Singleton<InventoryManager>.Instance.AddMaterial(MaterialTable.Datas[i].id, 100);
        }
    }

    public void onPushTest()
    {
        // Schedules a local notification with localized title and body text and a delay argument
        // of 5, so the notification path can be tried on a device.
        SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(LangPack.Get("SamuraiKazuya"), LangPack.Get("OfflineRewardFullPushDesc"), 5);
    }

    [Header("Menu")]
    public dhToggleButtonsB m_soundButtons;
    public dhToggleButtonsB m_bgmButtons;
    public dhToggleButtonsB m_pushButtons;
    public dhToggleButtonsB m_sleepButtons;
    public dhToggleButtonsB m_langButtons;
    public GameObject m_couponButtonObject;
    public SkeletonAnimation m_helpSpine;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        // Each row is null-checked so a prefab without it still opens; for every on/off row index
        // 0 means on and index 1 means off.
        if (m_langButtons)
        {
            m_langButtons.SetSelectIndex((int)LangPack.langType);
            // The language enum value doubles as the toggle index, so the button order must match
            // the LangPack.LangType order.
            m_langButtons.OnChange = (index) =>
            {
                LangPack.ChangeLangType((LangPack.LangType)index);
            };
        }
        if (m_bgmButtons)
        {
            m_bgmButtons.SetSelectIndex(PlayerPrefsManager.IsOnMusic() ? 0 : 1);
            m_bgmButtons.OnChange = (index) =>
            {
                var isBgmOn = index == 0;
                // Comparing with the stored value skips the write and the music restart when the
                // already-active option is picked again.
                if (PlayerPrefsManager.IsOnMusic() != isBgmOn)
                {
                    PlayerPrefsManager.SetMusicOn(isBgmOn);
                    SoundManager.instance.RefreshStatus();
                    // Re-reads the flag after saving it and after RefreshStatus, then stops or
                    // starts the background music to match.
                    if (!PlayerPrefsManager.IsOnMusic())
                    {
                        SoundManager.instance.StopBgm();
                    }
                    else
                    {
                        SoundManager.instance.PlayBgm();
                    }
                }
            };
        }
        if (m_soundButtons)
        {
            m_soundButtons.SetSelectIndex(PlayerPrefsManager.IsOnSFX() ? 0 : 1);
            m_soundButtons.OnChange = (index) =>
            {
                var isSoundOn = index == 0;
                if (PlayerPrefsManager.IsOnSFX() != isSoundOn)
                {
                    PlayerPrefsManager.SetSFXOn(isSoundOn);
                    SoundManager.instance.RefreshStatus();
                }
            };
        }
        if (m_pushButtons)
        {
            m_pushButtons.SetSelectIndex(PlayerPrefsManager.IsOnServerPush() ? 0 : 1);
            m_pushButtons.OnChange = (index) =>
            {
                var isPushOn = index == 0;
                // Only the stored flag changes here; nothing else is notified of the new push
                // setting.
                if (PlayerPrefsManager.IsOnServerPush() != isPushOn)
                {
                    PlayerPrefsManager.SetServerPush(isPushOn);
                }
            };
        }

        if (m_sleepButtons)
        {
            // Sleep mode lives on SMUser rather than in PlayerPrefsManager, but uses the same
            // convention: index 0 is on.
            m_sleepButtons.SetSelectIndex(SMUser.IsSleepMode ? 0 : 1);
            m_sleepButtons.OnChange = (index) =>
            {
                var isOn = index == 0;
                if (SMUser.IsSleepMode != isOn)
                {
                    SMUser.IsSleepMode = isOn;
                }
            };
        }

        if (m_couponButtonObject)
        {
            // The coupon entry is hidden on iPhone builds and shown on every other platform.
            m_couponButtonObject.SetActive(Application.platform != RuntimePlatform.IPhonePlayer);
        }

        if(m_verLabel)
        {
            m_verLabel.text = string.Format("VER.{0}", Config.CURRENT_GAME_VERSION);
        }

        if (m_userIdLabel)
        {
            // Shows the device identifier from SystemInfo as the user id, not an account id.
            m_userIdLabel.text = string.Format("USER ID : {0}", SystemInfo.deviceUniqueIdentifier);
        }

        // Puts the help Spine animation one above the popup's lowest depth so it draws over the
        // popup; this runs before the base setup call.
        Util.SetSpineDepth(m_helpSpine, LowDepth + 1);
        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }

    public void finishedTweenWidth()
    {
        // Invoke with zero delay defers showLayer out of the tween-finished callback instead of
        // calling it directly.
        Invoke("showLayer", 0.0f);
    }

    void showLayer()
    {
        if (m_layer)
        {
            m_layer.SetActive(true);
        }
    }

    public void onClickRaking()
    {
        Debug.Log("onClickRaking");
        showRanking();
    }

    private void showRanking()
    {
        // Submits the equipped character's DPS, cast to long, as the high score. The leaderboard
        // opens only after the submit reports success, so a failed submit shows nothing.
        SMUser.Instance.SubmitHighScore((long)SMUser.Instance.EquipCharacter.DPS, (success) =>
        {
            if(success)
            {
                SMUser.Instance.ShowLeaderboard();
            }
        });
    }

    public void onClickStore()
    {
        Debug.Log("onClickStore");
        // Chooses the store page by runtime platform and, on Android, by the configured store; any
        // other platform or store value opens nothing.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/app/id0000000000");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (Config.store == Config.Store.googlePlay)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
            }
            else if (Config.store == Config.Store.oneStore)
            {
                Application.OpenURL("http://onesto.re/0000000000");
            }
        }
    }

    public void onClickFacebook()
    {
        Debug.Log("onClickFacebook");
        Application.OpenURL("https://www.facebook.com/example-page/");
    }

    public void onClickMoreGames()
    {
        Debug.Log("onClickMoreGames");
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/developer/id0000000000");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            if (Config.store == Config.Store.googlePlay)
            {
                Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
            }
            else if (Config.store == Config.Store.oneStore)
            {
                Application.OpenURL("onestore://common/product/0000000000?view_type=1");
            }
        }
    }

    public void onClickSave()
    {
        Debug.Log("onClickSave");
        // The indicator is shown first and hidden at once when already connected, because SaveData
        // shows its own indicator for the cloud call.
        CommonIndicatorManager.Show();
        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IsConnected)
        {
            CommonIndicatorManager.Hide();
            SaveData();
        }
        else
        {
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
            // Subscribing onSaveConnected, not onLoadConnected, is what makes the coming
            // connection run SaveData.
            UM_GameServiceManager.OnPlayerConnected += onSaveConnected;
            // The connect and disconnect handlers each remove both when they run.
            UM_GameServiceManager.OnPlayerDisconnected += UM_GameServiceManager_OnPlayerDisconnected;
        }
    }

    public void onClickLoad()
    {
        Debug.Log("onClickLoad");
        CommonIndicatorManager.Show();
        if (SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IsConnected)
        {
            CommonIndicatorManager.Hide();
            LoadData();
        }
        else
        {
            SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.Connect();
            // Same connect path as onClickSave, but the connected handler leads to LoadData.
            UM_GameServiceManager.OnPlayerConnected += onLoadConnected;
            UM_GameServiceManager.OnPlayerDisconnected += UM_GameServiceManager_OnPlayerDisconnected;
        }
    }

    void UM_GameServiceManager_OnPlayerDisconnected()
    {
        // Removes both connected handlers because nothing records whether a save or a load started
        // the connect; removing a delegate that was never added with -= has no effect.
        UM_GameServiceManager.OnPlayerDisconnected -= UM_GameServiceManager_OnPlayerDisconnected;
        UM_GameServiceManager.OnPlayerConnected -= onSaveConnected;
        UM_GameServiceManager.OnPlayerConnected -= onLoadConnected;
        CommonIndicatorManager.Hide();
    }

    public void onClickServiceCenter()
    {
        Debug.Log("onClickServiceCenter");
        // Maps the current language to the help page's languageSeq: KOR 1, JPN 3, CHI_S 4, CHI_T
        // 5, and 2 for any other. For example, JPN yields languageSeq=3 in the query string.
        int languageSeq = 2;
        switch (LangPack.langType)
        {
            case LangPack.LangType.KOR:
                languageSeq = 1;
                break;
            case LangPack.LangType.JPN:
                languageSeq = 3;
                break;
            case LangPack.LangType.CHI_S:
                languageSeq = 4;
                break;
            case LangPack.LangType.CHI_T:
                languageSeq = 5;
                break;
            default:
                languageSeq = 2;
                break;
        }

        var url = string.Format("http://cs2.example/faq/retrieveListFaq.do?gameSeq=48&languageSeq={0}", languageSeq);
        Application.OpenURL(url);
    }

    public void onClickTerms()
    {
        Debug.Log("onClickTerms");

        // Only KOR has its own terms page; every other language falls back to the second page.
        if (LangPack.langType == LangPack.LangType.KOR)
        {
            Application.OpenURL("http://cs2.example/termskr.php");
        }
        else
        {
            Application.OpenURL("http://terms.example/termskr_en.php");
        }
    }

    void onSaveConnected()
    {
        CommonIndicatorManager.Hide();
        // Removing both subscriptions first means a later connect or disconnect event cannot run
        // this flow again.
        UM_GameServiceManager.OnPlayerConnected -= onSaveConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= UM_GameServiceManager_OnPlayerDisconnected;
        SaveData();
    }

    void SaveData()
    {
        CommonIndicatorManager.Show();

        // Writes everything from getAllSaveDatas to cloud Slot_1. The callback hides the indicator
        // and shows a localized success or failure notice.
        SA.Common.Pattern.Singleton<CloudManager>.Instance.SaveData(CloudManager.DataType.Slot_1, SMUser.Instance.getAllSaveDatas(), (isSuccess, data) =>
        {
            CommonIndicatorManager.Hide();
            if (isSuccess)
            {
                var popupData = new CommonMessagePopupData("Notice", LangPack.Get("DataBackup_Success"), UIWidget.Pivot.Center);
                PopupUI.ShowPopup(PopupType.CommonMessagePopup, popupData, null, null);
            }
            else
            {
                var popupData = new CommonMessagePopupData("Notice", LangPack.Get("DataBackup_Fail"), UIWidget.Pivot.Center);
                PopupUI.ShowPopup(PopupType.CommonMessagePopup, popupData, null, null);
            }
        });
    }

    void onLoadConnected()
    {
        CommonIndicatorManager.Hide();
        UM_GameServiceManager.OnPlayerConnected -= onLoadConnected;
        UM_GameServiceManager.OnPlayerDisconnected -= UM_GameServiceManager_OnPlayerDisconnected;
        LoadData();
    }

    void LoadData()
    {
        CommonIndicatorManager.Show();
        SA.Common.Pattern.Singleton<CloudManager>.Instance.LoadData(CloudManager.DataType.Slot_1, (isSuccess, str) =>
        {
            CommonIndicatorManager.Hide();
            // A successful load that returns an empty string is treated like a failure: nothing
            // changes and no message is shown.
            if (isSuccess && 0 < str.Length)
            {
                // Applies the loaded data, resets timeScale to normal in case the game was paused,
                // runs the restore check, hides the tutorial popup and reloads Title. LoadScene
                // finishes on a later frame, so IsLogin is already false when Title starts.
                SMUser.Instance.loadAllDatas(str);
                Time.timeScale = 1.0f;
                SMUser.Instance.CheckRestore();
                DH_Singleton<TutorialManager>.Instance.HidePopup();
                UnityEngine.SceneManagement.SceneManager.LoadScene("Title");
                SMUser.IsLogin = false;
            }
        });
    }

    void OnRestoreFinished(UM_BaseResult result)
    {

        // Only a succeeded result runs CheckRestore; an error is only logged.
        if (result.IsSucceeded)
        {
            Debug.Log("Restore Fnished Successfully");

            SMUser.Instance.CheckRestore();
        }
        else
        {
            Debug.Log("Restore Fnished with error");
        }
    }

    public void onClickCoupon()
    {
        Debug.Log("onClickCoupon");

        // The coupon popup opens with no popup data and no callbacks.
        PopupUI.ShowPopup(PopupType.CouponPopup, null, null, null);
    }

    public void onClickHelp()
    {
        PopupUI.ShowPopup(PopupType.HelpBookPopup, null, null, null);
    }
}
