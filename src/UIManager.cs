/*
 * Controls the UI as a single scene instance: on Awake it removes duplicates, letterboxes the UI
 * camera and each listed camera to the design aspect ratio, sizes the UIRoot and shows the
 * background. Each frame it turns the Escape key into a back action that depends on the open
 * popups and the current scene. On pause and resume it ends or starts the plugin session, saves
 * offline data, and sends the player back to Title after a long absence.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : UI_Singleton<UIManager>
{
	public bool isIngame;
    public UIRoot uiRoot;

    public Camera uiCamera;
	public Camera[] cameras;

	public GameObject BackGround;

    public float ManualHeight;
    public float ManualWidth;

    public bool isDontDestory = false;

    public Transform uiParent
	{
		get{ return uiCamera.transform; }
	}

	bool isInit = false;
	private bool isAwaked= false;

	private const int DEFAULT_OFFLINE_TIME_MIN = 5;
	
	void Awake()
	{
		isAwaked = true;
		// Instance returns the first UIManager found, so any other copy destroys itself before
		// reaching Init.
		if(UIManager.Instance != this)
		{
			DestroyObject(this.gameObject);
			return;
		}

		Init();
	}

	public void Init()
	{
		// Init has no effect before Awake or after its first full run, so calling it early or a
		// second time changes nothing.
		if(isInit == false && isAwaked)
		{
			isInit = true;

            float realy = 0f;
            float realx = 0f;
            float realW = 1f;
            float realH = 1f;

            if (((float)Screen.width / (float)Screen.height) < (ManualWidth / ManualHeight))
            {
                realH = Mathf.RoundToInt(Screen.width * (ManualHeight / ManualWidth) / Screen.height * 1000f) / 1000f;

                realy = (1f - realH) / 2;
            }
            else
            {
                realW = Mathf.RoundToInt(Screen.height * (ManualWidth / ManualHeight) / Screen.width * 1000f) / 1000f;
                realx = (1f - realW) / 2;
            }

            Util.SetScissorRect(uiCamera, new Rect(realx, realy, realW, realH));
			if(cameras != null)
			{
				for(int i = 0; i < cameras.Length; i++)
				{
					Util.SetScissorRect(cameras[i], new Rect(realx, realy, realW, realH));
				}
			}
			// Raises the root's manual height when the screen is narrower than the design, so the
			// full ManualWidth stays visible: with 1136x640 on a 1024x768 screen it becomes
			// floor(640 x 1136 / 853.3) = 852, while wider screens keep ManualHeight.
			uiRoot.manualHeight = Mathf.FloorToInt(Mathf.Max(ManualHeight, ManualHeight * (ManualWidth / (Screen.width * (ManualHeight / Screen.height)))));

			if(isDontDestory)
			{
				DontDestroyOnLoad(this.gameObject);
			}

			ShowBackGround();
		}
	}

	public void ShowBackGround()
	{
		BackGround.gameObject.SetActive(true);
	}

	public void HideBackGround()
	{
		BackGround.gameObject.SetActive(false);
	}

	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
			GoBackState();
		}
	}

	public void GoBackState()
	{
		// Back is ignored while the indicator is shown; otherwise the top popup decides, and a
		// popup not marked isAndroidBackButtonClose stays open.
		if(CommonIndicatorManager.IsShowIndicator)
		{
			return;
		}
		else if(PopupUI.popupStack.Count > 0)
		{	
			if(PopupUI.popupStack[PopupUI.popupStack.Count - 1] is TowerEnterPopup ||
			   PopupUI.popupStack[PopupUI.popupStack.Count - 1] is TowerResultPopup)
			{
				SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.Lobby);
			}
			else if(PopupUI.popupStack[PopupUI.popupStack.Count - 1] is RoulettePopup)
			{
				var roulettePopup = (PopupUI.popupStack[PopupUI.popupStack.Count - 1] as RoulettePopup);
				// Closing the roulette while it is spinning shows a warning instead.
				if(roulettePopup && roulettePopup.isPlayRoulette)
				{
					roulettePopup.ShowWarningPopup();
				}
				else
				{
					PopupUI.HidePopup();
				}
			}
			else if(PopupUI.popupStack[PopupUI.popupStack.Count - 1].isAndroidBackButtonClose)
			{
				PopupUI.HidePopup();
			}
		}
		else
		{
			if(SceneTransitionManager.Instance.scene == SceneTransitionManager.Scene.Challenge)
			{
				Debug.Log("Challenge");
				CommonYesNoPopupData _commonYesNoPopupData = new CommonYesNoPopupData(LangPack.Get("TowerEndPopupDesc"), "YES", "NO");
				PopupUI.ShowPopup(PopupType.CommonYesNoPopup, _commonYesNoPopupData, delegate
				{
					SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.Lobby);
				});
			}
			else if(SceneTransitionManager.Instance.scene == SceneTransitionManager.Scene.Awaken || SceneTransitionManager.Instance.scene == SceneTransitionManager.Scene.WeaponFactory)
			{
				UI_Singleton<FactoryUI>.Instance.onClickBack();
			}
			else
			{
				PopupUI.ShowPopup(PopupType.QuitPopup);
			}
		}
	}

	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();

			// isShowAd marks a pause caused by an ad; such pauses skip the save and the resume
			// check, and the flag is cleared on every resume.
			if(SMUser.isShowAd == false)
			{
				SMUser.Instance.SaveLastConnectTime();
				
				SMUser.Instance.OfflineRewardPush();
			}
		}
		else
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();

			if(SMUser.IsLogin && SMUser.isShowAd == false)
			{
				DateTime serverTime = SMWWW.instance.GetServerTime();
				// A MinValue server time is treated as unavailable and skips the check; otherwise
				// an absence of more than 5 minutes reloads Title and logs the player out.
				if(DateTime.MinValue != serverTime)
				{
					TimeSpan awayTime = serverTime - SMUser.Instance.LastConnectTime;
					if(DEFAULT_OFFLINE_TIME_MIN < awayTime.TotalMinutes)
					{
						SceneManager.LoadScene ("Title");
						SMUser.IsLogin = false;
					}
				}
			}

			SMUser.isShowAd = false;
		}
    }
}
