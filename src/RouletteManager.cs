using System.Collections.Generic;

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

        Dictionary<string, object> saveDicts = Util.ReadSave(Config.SAVE_ROULETTE_KEY) as Dictionary<string, object>;
        if (saveDicts != null && saveDicts.ContainsKey("LastPlayTime"))
        {
            System.DateTime.TryParse((string)saveDicts["LastPlayTime"], out lastPlayTime);
        }

        LastPlayTime = lastPlayTime;
    }
}
