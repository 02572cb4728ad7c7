using System;

namespace GARDETOR.GOB.Ads.RewardedVideo
{
    /// <summary>
    /// The rewarded videos watched to the end today.
    /// </summary>
    public static class DailyAds
    {
        private static DateTime _day;
        private static int _shown;

        public static int GetShown()
        {
            return _day == DateTime.Today ? _shown : 0;
        }

        internal static void AddShown()
        {
            _shown = GetShown() + 1;
            _day = DateTime.Today;
        }
    }
}
