using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// The roulette's state: the server time of the last spin, saved under SAVE_ROULETTE_KEY.
/// </summary>
public class RouletteManager : DH_Singleton<RouletteManager>
{
    public System.DateTime LastPlayTime { get; private set; }

    /// <summary>
    /// A time that does not parse reads as never spun.
    /// </summary>
    public void LoadData()
    {
        System.DateTime lastPlayTime = System.DateTime.MinValue;

        string save_json = PlayerPrefs.GetString(Config.SAVE_ROULETTE_KEY, string.Empty);
        if (0 < save_json.Length)
        {
            save_json = Util.Decrypt(save_json);
            Dictionary<string, object> saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;
            if (saveDicts != null && saveDicts.ContainsKey("LastPlayTime"))
            {
                System.DateTime.TryParse((string)saveDicts["LastPlayTime"], out lastPlayTime);
            }
        }

        LastPlayTime = lastPlayTime;
    }
}
