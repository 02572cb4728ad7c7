/*
 * Converts between DateTime and Unix seconds: the current UTC time since the epoch, and a
 * timestamp to local time.
 */
using System;

namespace GARDETOR.GOB.Utilities
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// Now, in Unix seconds.
        /// </summary>
        public static double UnixTimeNow()
        {
            return (DateTime.UtcNow - DateTime.UnixEpoch).TotalSeconds;
        }

        public static DateTime UnixTimestampToLocalDateTime(double timestamp)
        {
            return DateTime.UnixEpoch.AddSeconds(timestamp).ToLocalTime();
        }
    }
}
