/*
 * Receives each rewarded-video step: the request and finish steps carry a RequestResult with a
 * bool or a string payload, while start and reward carry only the video.
 */
namespace GARDETOR.GOB.Ads.RewardedVideo
{
    public interface IRewardedVideoRequestHandler
    {
        void HandleVideoRequested(IRewardedVideo video, RequestResult<bool> requestResult);
        void HandleVideoStarted(IRewardedVideo video);
        void HandleVideoFinished(IRewardedVideo video, RequestResult<string> requestResult);
        void HandleVideoRewarded(IRewardedVideo aRewardedVideo);
    }
}
