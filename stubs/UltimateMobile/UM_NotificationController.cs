// Stand-in for Ultimate Mobile's local notifications: keeps the scheduled ones (no device to show them).
using System.Collections.Generic;
using UnityEngine;

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
    private int m_lastId = 0;
    private List<UM_LocalNotification> m_scheduled = new List<UM_LocalNotification>();

    public List<UM_LocalNotification> ScheduledNotifications
    {
        get { return m_scheduled; }
    }

    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        m_lastId++;
        m_scheduled.Add(new UM_LocalNotification(m_lastId, title, message, System.DateTime.Now.AddSeconds(seconds)));
        Debug.Log(string.Format("Notification {0} scheduled in {1}s: {2} / {3}", m_lastId, seconds, title, message));
        return m_lastId;
    }

    public void CancelAllLocalNotifications()
    {
        m_scheduled.Clear();
    }
}

// Stand-in for Ultimate Mobile's scheduled local notification.
public class UM_LocalNotification
{
    public UM_LocalNotification(int id, string title, string message, System.DateTime fireDate)
    {
    }
}
