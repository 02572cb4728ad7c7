/*
 * Formats a Unix timestamp in local time as "HH:mm" when it is at most 24 hours old, otherwise
 * with day, month and year.
 */
using GARDETOR.GOB.Utilities;

public static class NotificationMessagesUtils
{
    public static string GetTimeText(double timestamp)
    {
        var dateTime = DateTimeUtils.UnixTimestampToLocalDateTime(timestamp);

        string date;
        if ((System.DateTime.Now - dateTime).TotalHours > 24)
        {
            date = dateTime.ToString("dd MMM yyyy, HH:mm");
        }
        else
        {
            date = dateTime.ToString("HH:mm");
        }

        return date;
    }
}
