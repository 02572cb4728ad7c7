/*
 * Schedules and clears local notifications by forwarding calls to static methods of a Java helper
 * class, whose handle the static constructor creates once.
 */
using UnityEngine;
using System;

public class NotificationAndroid
{
    public static void ScheduleNotification(string title, string text, string group, string summaryText, int time, int color = int.MaxValue, int ligthsColor = 0, int sound = 2, bool vibrate = true, string icon = "app_icon", string largeIcon = "", int repeatInterval = 0)
    {

        if (m_Helper == null)
            return;

        // CallStatic passes arguments by position, so this order must match the Java method's
        // parameters, and vibrate is sent as 1 or 0.
        m_Helper.CallStatic("scheduleLocalNotification", title, text, group, summaryText, time, color, ligthsColor, sound, (vibrate ? 1 : 0), icon, largeIcon, repeatInterval);
    }

    /// <summary>
    /// Clears notifications.
    /// </summary>
    public static void ClearNotifications()
    {
        if (m_Helper == null)
            return;

        m_Helper.CallStatic("clearNotifications");
    }

    static NotificationAndroid()
    {
        // On failure the error is logged and m_Helper stays null, so both public methods silently
        // do nothing.
        try {
            m_Helper = new AndroidJavaClass("com.talritec.localnotifiactionsplugin.NotificationHelper");
        } catch (Exception e) {
            Debug.LogError("NotificationAndroid " + e);
        }
    }

    static AndroidJavaClass m_Helper = null;
}
