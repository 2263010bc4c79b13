/// <summary>
/// Attendance popup, opened when an attendance reward is due; its prefab holds the content.
/// </summary>
public class AttendancePopup : PopupUI
{
}
