/// <summary>
/// Schedules local notifications and clears all of them; only title, text, group, summaryText and
/// time must be given, and the rest have defaults such as color int.MaxValue, sound 2, vibrate true
/// and repeatInterval 0.
/// </summary>
public interface ILocalNotificationService {

    /// <summary>
    /// Schedule a local notification.
    /// </summary>
    void ScheduleNotification(
        string title,
        string text,
        string group,
        string summaryText,
        int time,
        int color = int.MaxValue,
        int ligthsColor = 0,
        int sound = 2,
        bool vibrate = true,
        string icon = "grenade",
        string largeIcon = "app_icon",
        int repeatInterval = 0,
        string category = null,
        string userInfoJson = null);

    /// <summary>
    /// Unschedule all notifications.
    /// </summary>
    void ClearNotifications();
}
