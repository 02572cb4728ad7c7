using System;

namespace GARDETOR.GOB.Utilities
{
    public static class DateTimeUtils
    {
        /// <summary>
        /// The local time of a Unix time in seconds.
        /// </summary>
        public static DateTime UnixTimestampToLocalDateTime(double timestamp)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds((long)(timestamp * 1000)).LocalDateTime;
        }
    }
}
