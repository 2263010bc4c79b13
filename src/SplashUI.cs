/*
 * Runs the splash scene: it letterboxes the UI camera to the design aspect ratio, plays the logo
 * fades in sequence and then loads the Title scene. On Google Play store builds a full-screen
 * movie plays first, and the logo sequence is scheduled one second later. The logo step also
 * starts the plugin session and connects the game service if it is not already connected.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using IgaworksUnityAOS;
using SA.Common.Pattern;

[RequireComponent(typeof(AudioSource))]
public class SplashUI : MonoBehaviour
{
	public UIRoot uiRoot;
	public Camera uiCamera;
	
	public TweenAlpha m_logo1;
	public TweenAlpha m_logo2;
	public TweenAlpha m_logo2BG;
	public GameObject m_lornerenLogoObject;
	public float ManualHeight = 640;
	public float ManualWidth = 1136;

	private void Awake()
	{
		var realy = 0f;
		var realx = 0f;
		var realW = 1f;
		var realH = 1f;

		// Screens narrower than ManualWidth:ManualHeight get bars above and below, and wider ones
		// get bars at the sides; on 1024x768 with 1136x640, realH rounds to 0.751 and realy is
		// 0.1245.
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
	}

	// Use this for initialization
	public void Start ()
	{
		if (Config.store == Config.Store.googlePlay)
		{
			Handheld.PlayFullScreenMovie("google_.mp4", Color.white, FullScreenMovieControlMode.Hidden);
			Invoke("PlayLogoAnimation", 1f);
		}
		else 
		{
			PlayLogoAnimation();
		}
	}
	
	void PlayLogoAnimation()
	{
		IgaworksUnityPluginAOS.InitPlugin();
		IgaworksUnityPluginAOS.Common.startSession();

		if (m_logo1)
		{
			// Both finish callbacks share this counter, so the sequence relies on completions
			// arriving in this order: logo1 forward, logo1 reverse, logo2 forward, logo2 reverse.
			int nCount = 0;

			m_logo1.AddOnFinished(() => 
			{
				nCount++;

				if (nCount == 1)
				{
					m_logo1.PlayReverse();	
				}
				else if (nCount == 2)
				{
					if (m_lornerenLogoObject)
					{
						m_lornerenLogoObject.SetActive(true);
					}
				}
			});

			m_logo2.AddOnFinished(() => 
			{
				nCount++;

				if (nCount == 3)
				{
					m_logo2.PlayReverse();	
					m_logo2BG.PlayReverse();	
				}
				else if (nCount == 4)
				{
					GoToLobby();
				}
			});

			m_logo1.gameObject.SetActive(true);
		}

        if (!Singleton<UM_GameServiceManager>.Instance.IsConnected)
        {
            Singleton<UM_GameServiceManager>.Instance.Connect();
        }
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            Debug.Log("BO: Connected!");
        }
        else
        {
            Debug.Log("BO: Cnnection failed with code: " + result.code);
        }
    }

    public void GoToLobby ()
	{
        SceneManager.LoadScene("Title");
	}
}
