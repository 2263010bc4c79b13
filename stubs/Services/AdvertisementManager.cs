// Stand-in for the ads front: an ad is shown, closed on a later frame, then its callback runs; the two cool-down start times are kept in PlayerPrefs.
using System.Collections;
using UnityEngine;

public class AdvertisementManager : SA.Common.Pattern.Singleton<AdvertisementManager>
{
    private const string LAST_SHOP_GOLD_TIME_KEY = "AdvertisementManager.LastShopGoldTime";
    private const string LAST_OPEN_AD_BOX_TIME_KEY = "AdvertisementManager.LastOpenAdBoxTime";

    public static System.DateTime LastShopGoldTime
    {
        get { return LoadTime(LAST_SHOP_GOLD_TIME_KEY); }
        set { PlayerPrefs.SetString(LAST_SHOP_GOLD_TIME_KEY, value.Ticks.ToString()); }
    }

    public static System.DateTime LastOpenAdBoxTime
    {
        get { return LoadTime(LAST_OPEN_AD_BOX_TIME_KEY); }
        set { PlayerPrefs.SetString(LAST_OPEN_AD_BOX_TIME_KEY, value.Ticks.ToString()); }
    }

    private static System.DateTime LoadTime(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return new System.DateTime(long.Parse(PlayerPrefs.GetString(key)));
        }
        return System.DateTime.MinValue;
    }

    public void ShowRewardBasedVideo(System.Action<bool> callback)
    {
        StartCoroutine(_ShowAd("reward video", callback));
    }

    public void ShowInterstitial(System.Action<bool> callback)
    {
        StartCoroutine(_ShowAd("interstitial", callback));
    }

    /// <summary>
    /// SMUser.isShowAd is set while the ad is open, so the pause it causes is not taken as leaving.
    /// </summary>
    private IEnumerator _ShowAd(string kind, System.Action<bool> callback)
    {
        SMUser.isShowAd = true;
        Debug.Log("Ad shown: " + kind);
        yield return null;

        Debug.Log("Ad closed: " + kind);
        SMUser.isShowAd = false;
        callback(true);
    }
}
