using System;

/// <summary>
/// Server time and time formatting.
/// </summary>
public static class Utils
{
    /// <summary>The server's clock minus this device's clock, in seconds; the game-server connection
    /// sets it when it learns the server time.</summary>
    public static double ServerTimeOffset { get; set; }

    /// <summary>Now on the server's clock, in Unix seconds.</summary>
    public static double TimestampServer()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 + ServerTimeOffset;
    }

    /// <summary>A duration as hh:mm:ss (hours past 24 counted on), or as "Nd hh:mm:ss" from a day on
    /// when withDays; below zero counts as zero.</summary>
    public static string TimeToString(double seconds, bool withDays = false)
    {
        var time = TimeSpan.FromSeconds(Math.Floor(Math.Max(0, seconds)));
        if (withDays && time.Days > 0)
        {
            return string.Format("{0}d {1:00}:{2:00}:{3:00}", time.Days, time.Hours, time.Minutes, time.Seconds);
        }
        return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
    }

    public static string TimeToStringDefault(TimeSpan time)
    {
        return TimeToString(time.TotalSeconds);
    }
}
