/*
 * Wraps the ad network's static RewardedVideoAds calls: Start and Stop switch the network on and
 * off and keep IsStarted in step. GetRewardedVideo hands out one Video per ad code, and callers
 * share its state and subscribers. A Video moves from Request (RequestInProgress, then
 * RequestFinished or None) to Show (ShowInProgress, then Shown or None). A Shown video can then be
 * given its Reward. The service is also its own video cache, passing download pause and resume to
 * the network.
 */
using System;
using System.Collections.Generic;
using FyberPlugin;

namespace GARDETOR.GOB.Ads.RewardedVideo
{
    /// <summary>
    /// The game's rewarded videos over the ad network: one video per ad code, and the network's
    /// download cache.
    /// </summary>
    public class RewardedVideoService : IRewardedVideoService, IVideoCache
    {
        /// <summary>
        /// Entries are never removed, so a code's Video and its subscribers live as long as the
        /// service.
        /// </summary>
        private readonly Dictionary<string, IRewardedVideo> _videos = new Dictionary<string, IRewardedVideo>();

        public bool IsStarted { get; private set; }

        public IVideoCache VideoCache
        {
            get { return this; }
        }

        public void Start()
        {
            RewardedVideoAds.Start();
            IsStarted = true;
        }

        public void Stop()
        {
            RewardedVideoAds.Stop();
            IsStarted = false;
        }

        public IRewardedVideo GetRewardedVideo(string adCode)
        {
            IRewardedVideo video;
            // A second call with the same code returns the first object, e.g. two screens asking
            // for one code see one state.
            if (!_videos.TryGetValue(adCode, out video))
            {
                video = new Video(adCode);
                _videos[adCode] = video;
            }
            return video;
        }

        public bool HasCachedDownloads()
        {
            return RewardedVideoAds.HasFills;
        }

        public void StartDownloads()
        {
            RewardedVideoAds.DownloadsPaused = false;
        }

        public void PauseDownloads()
        {
            RewardedVideoAds.DownloadsPaused = true;
        }

        private class Video : IRewardedVideo
        {
            public Video(string code)
            {
                Code = code;
                IsEnabled = true;
            }

            public string Code { get; private set; }

            public bool IsEnabled { get; set; }

            public bool IsAvailable
            {
                // A Show or a failed request moves State off RequestFinished, so this stays false
                // until the next successful Request.
                get { return IsEnabled && State == StateType.RequestFinished; }
            }

            public StateType State { get; private set; }

            public IRewardedVideoRequestHandler RequestHandler { get; set; }

            public event Action<IRewardedVideo, RequestResult<bool>> Requested;
            public event Action<IRewardedVideo> Started;
            public event Action<IRewardedVideo, RequestResult<string>> Finished;
            public event Action<IRewardedVideo> Rewarded;

            public void Request()
            {
                State = StateType.RequestInProgress;
                RewardedVideoAds.Request(Code, (available, error) =>
                {
                    // Not available and failed both drop to None.
                    State = available ? StateType.RequestFinished : StateType.None;
                    // A null error counts as success even when available is false, so handlers may
                    // receive Success(false).
                    var result = error == null ? RequestResult<bool>.Success(available) : RequestResult<bool>.Failure(error);
                    Requested?.Invoke(this, result);
                    RequestHandler?.HandleVideoRequested(this, result);
                });
            }

            public void Show()
            {
                State = StateType.ShowInProgress;
                RewardedVideoAds.Show(Code, () =>
                {
                    Started?.Invoke(this);
                    RequestHandler?.HandleVideoStarted(this);
                }, status =>
                {
                    // Any status other than Finished counts as not watched and is not counted in
                    // DailyAds.
                    bool watched = status == RewardedVideoAds.Finished;
                    State = watched ? StateType.Shown : StateType.None;
                    if (watched)
                    {
                        DailyAds.AddShown();
                    }
                    var result = watched ? RequestResult<string>.Success(status) : RequestResult<string>.Failure(status);
                    Finished?.Invoke(this, result);
                    RequestHandler?.HandleVideoFinished(this, result);
                });
            }

            /// <summary>
            /// Gives the reward of a video watched to the end, once.
            /// </summary>
            public void Reward()
            {
                // After the first reward State is Shown|Rewarded, which no longer equals Shown, so
                // a second call returns here.
                if (State != StateType.Shown)
                {
                    return;
                }
                State |= StateType.Rewarded;
                Rewarded?.Invoke(this);
                RequestHandler?.HandleVideoRewarded(this);
            }

            public void ResetSubscriptions()
            {
                // RequestHandler is kept; only the events are cleared.
                Requested = null;
                Started = null;
                Finished = null;
                Rewarded = null;
            }
        }
    }
}
