/*
 * Runs the title screen's startup and its exit. Start loads the language table, asks for storage
 * permission, turns off logging, requests server time, starts the title music, sets up billing for
 * the build's store, prepares the LiveOps notice banner and starts the cloud manager. Animation
 * callbacks first reveal the logo and then the touch prompt, and a tap only leaves the screen
 * after the logo callback has run. The permission methods loop through popup, request and retry
 * until the permission is granted or the system settings dialog takes over.
 */
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleUI : MonoBehaviour
{
	public GameObject m_logoObject;
	public GameObject m_touchScreen;
	public Material m_achievementMaterial;

	/// <summary>
	/// PlayerPrefs key whose presence alone means the prologue has been entered once; its stored
	/// value is never read here.
	/// </summary>
	public static string SAVE_PROLOGUE_KEY = "SavePrologueKey";

	/// <summary>
	/// Set by FinishedLogoTweenAlpha; until then onClick only plays the click sound.
	/// </summary>
	private bool isFinished;
	/// <summary>
	/// Latches after the first banner, so repeated popup-resource callbacks show it only once.
	/// </summary>
	private bool isShowNotiPopup;

	private void Start()
	{
		// 로컬파일 로드
		LangPack.LoadLocalTable("Langs");

		showPermissionPopup();

		// From here on Debug.Log calls print nothing, including the ones in showNotiPopup and
		// onClick.
		Debug.logger.logEnabled = false;

		SMWWW.instance.GetServerTime();
		SoundManager.instance.PlayBgm(SoundManager.SoundType.bgm, SoundManager.bgmSoundName.bgm_title.ToString(), 1.0f);
		
		if (Config.store == Config.Store.oneStore)
		{
			OneStoreIapManger.Instance.Init();
		}
		else
		{
			// On builds for stores other than oneStore, the restore check runs once billing init
			// reports back, whether or not init succeeded, because isSuccess is ignored.
			BillingManager.init(isSuccess => {
				SMUser.Instance.CheckRestore();
			});
		}

		IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setUserId(SystemInfo.deviceUniqueIdentifier);
		IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.initialize();
		IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.requestPopupResource();
		// The success flag is ignored, so the banner is attempted on any response.
		IgaworksUnityAOS.IgaworksUnityPluginAOS.OnRequestPopupResource += (success) => {
			Invoke("showNotiPopup", 0f);
		};
		Singleton<CloudManager>.Instance.init();
	}
	
	private void showNotiPopup()
	{
		if (isShowNotiPopup == false)
		{
			Debug.Log("isShowNotiPopup");
			isShowNotiPopup = true;
			IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.showPopUp("noticebanner");	
		}
	}

	private void showPermissionPopup()
	{
		// Nothing is shown when the permission is already granted, which also ends the retry loop
		// that comes back through _CloseRationalDialog.
		if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE) == false)
		{
			var popup = PopupUI.ShowPopup(PopupType.PermissionPopup);
			popup.onDestoryCallback = () => {
				var permissions = new List<AndroidPermission>();
				permissions.Add(AndroidPermission.WRITE_EXTERNAL_STORAGE);
				StartCoroutine(_RequestPermission(permissions));
			};
		}
	}

	/// <summary>
	/// Requests each permission in turn and polls every 0.1 s until the grant or deny callback sets
	/// the flag, so requests never overlap. If all are granted, the coroutine simply ends.
	/// </summary>
	private IEnumerator _RequestPermission(List<AndroidPermission> requestPermissions)
	{
		var requestSuccessList = new List<AndroidPermission>();
		for (int i = 0; i < requestPermissions.Count; i++)
		{
			var request = false;
			UniAndroidPermission.RequestPremission(requestPermissions[i], () => {
				requestSuccessList.Add(requestPermissions[i]);
				request = true;
			}, () => {
				request = true;
			});

			while (request == false)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}	
		
		if (requestSuccessList.Count == requestPermissions.Count)
		{
		}
		else
		{
			// A denied permission for which the system no longer wants a rationale is treated as
			// never ask again, so only the settings dialog is left; otherwise the explanation
			// popup and the request repeat.
			var isNeverAskAgain = false;

			for (int j = 0; j < requestPermissions.Count; j++)
			{
				if (UniAndroidPermission.ShouldShowRequestPermissionRationale(requestPermissions[j]) == false)
				{
					isNeverAskAgain = true;
					break;
				}
			}

			if (isNeverAskAgain)
			{
				_ShowPermissionsSettingPopup();
			}
			else
			{
				var popup = PopupUI.ShowPopup(PopupType.PermissionPopup);
				popup.onDestoryCallback = () => {
					var permissions = new List<AndroidPermission>();
					permissions.Add(AndroidPermission.WRITE_EXTERNAL_STORAGE);
					StartCoroutine(_RequestPermission(permissions));
				};
			}
		}
	}

	private void _ShowPermissionsSettingPopup()
	{
		UniAndroidPermission.ShowRationalDialog(LangPack.Get("GameClose"), LangPack.Get("GoToSetting"), LangPack.Get("PermissionDesc"), () => {
			StartCoroutine(_CloseRationalDialog());
		});
	}

	private IEnumerator _CloseRationalDialog()
	{
		// The short wait lets the dialog close before the permission check runs again.
		yield return new WaitForSeconds(0.1f);

		showPermissionPopup();
	}

	private void OnRestoreFinished(UM_BaseResult result)
	{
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

	public void FinishedBGTweenAlpha()
	{
		if (m_logoObject)	m_logoObject.SetActive(true);
	}

	public void FinishedLogoTweenAlpha()
	{
		if (m_touchScreen)	m_touchScreen.SetActive(true);
		isFinished = true;
	}
	
	public void onClick()
	{
		SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString(), false);
		Debug.Log("Click");
		
		if (isFinished)
		{
            // The target scene here and the branch inside the callback test the same key, so they
            // agree. The key is written only after the Prologue load, so every later tap goes to
            // the Lobby. Static data loads before the user's own data.
            SceneTransitionManager.Instance.Show(PlayerPrefs.HasKey(SAVE_PROLOGUE_KEY) ? SceneTransitionManager.Scene.Lobby : SceneTransitionManager.Scene.Prologue, () => {
                        SMUser.LoadStaticData();
                        SMUser.Instance.LoadDatas();

                        if (PlayerPrefs.HasKey(SAVE_PROLOGUE_KEY))
                            SceneManager.LoadScene("Lobby");
                        else
                        {
                            SceneManager.LoadScene("Prologue");
                            PlayerPrefs.SetInt(SAVE_PROLOGUE_KEY, 1);
                        }

                        SceneTransitionManager.Instance.Hide();
			});
		}
	}
}
