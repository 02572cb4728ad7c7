// Stand-in for the ad network SDK's rewarded videos (Fyber): once started it fills a request for a
// placement unless its downloads are paused, and plays a filled video to its end, keeping the
// placements it showed. Nothing is downloaded or played.
using System;
using System.Collections.Generic;

namespace FyberPlugin
{
    public static class RewardedVideoAds
    {
        public const string Finished = "CLOSE_FINISHED";
        public const string Error = "ERROR";

        private static readonly HashSet<string> Fills = new HashSet<string>();

        public static readonly List<string> Shown = new List<string>();

        public static bool IsStarted { get; private set; }

        public static bool DownloadsPaused { get; set; }

        public static bool HasFills
        {
            get { return Fills.Count > 0; }
        }

        public static void Start()
        {
            IsStarted = true;
        }

        public static void Stop()
        {
            IsStarted = false;
            Fills.Clear();
        }

        /// <summary>
        /// Answers whether a video is ready for the placement, or an error.
        /// </summary>
        public static void Request(string placement, Action<bool, string> answer)
        {
            if (!IsStarted)
            {
                answer(false, "not started");
                return;
            }
            if (!DownloadsPaused)
            {
                Fills.Add(placement);
            }
            answer(Fills.Contains(placement), null);
        }

        /// <summary>
        /// Plays the placement's filled video: started, then finished with <see cref="Finished"/>; without
        /// a fill, finished with <see cref="Error"/> only.
        /// </summary>
        public static void Show(string placement, Action started, Action<string> finished)
        {
            if (!Fills.Remove(placement))
            {
                finished(Error);
                return;
            }
            started();
            Shown.Add(placement);
            finished(Finished);
        }
    }
}
