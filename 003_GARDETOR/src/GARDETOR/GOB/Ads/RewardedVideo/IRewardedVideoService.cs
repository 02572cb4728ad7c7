/*
 * Startable service that exposes a video cache and returns videos by ad code.
 */
using GARDETOR.GOB.Common.Interfaces;

namespace GARDETOR.GOB.Ads.RewardedVideo
{
    public interface IRewardedVideoService : IRunable
    {
        IVideoCache VideoCache { get; }

        IRewardedVideo GetRewardedVideo(string adCode);
    }
}
