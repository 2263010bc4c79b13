using System.Collections.Generic;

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

        Dictionary<string, object> saveDicts = Util.ReadSave(Config.SAVE_ATTENDANCE_KEY) as Dictionary<string, object>;
        if (saveDicts != null && saveDicts.ContainsKey("LastRewardTime"))
        {
            System.DateTime.TryParse((string)saveDicts["LastRewardTime"], out m_lastRewardTime);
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
