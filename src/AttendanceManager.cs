using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Daily attendance: the server time of the last attendance reward taken, saved under
/// SAVE_ATTENDANCE_KEY.
/// </summary>
public class AttendanceManager : DH_Singleton<AttendanceManager>
{
    private System.DateTime m_lastRewardTime = System.DateTime.MinValue;

    /// <summary>
    /// A time that does not parse reads as never taken.
    /// </summary>
    public void LoadData()
    {
        m_lastRewardTime = System.DateTime.MinValue;

        string save_json = PlayerPrefs.GetString(Config.SAVE_ATTENDANCE_KEY, string.Empty);
        if (0 < save_json.Length)
        {
            save_json = Util.Decrypt(save_json);
            Dictionary<string, object> saveDicts = Json.Deserialize(save_json) as Dictionary<string, object>;
            if (saveDicts != null && saveDicts.ContainsKey("LastRewardTime"))
            {
                System.DateTime.TryParse((string)saveDicts["LastRewardTime"], out m_lastRewardTime);
            }
        }
    }

    /// <summary>
    /// True when today's reward, by the server's date, has not been taken yet. False while the
    /// server time is unknown.
    /// </summary>
    public bool ValidReward
    {
        get
        {
            System.DateTime serverTime = SMWWW.instance.GetServerTime();
            return System.DateTime.MinValue != serverTime && m_lastRewardTime.Date < serverTime.Date;
        }
    }
}
