/*
 * Builds a rewarded video for the given ad code string.
 */
namespace GARDETOR.GOB.Ads.RewardedVideo
{
    public interface IRewardedVideoFactory
    {
        IRewardedVideo Create(string adCode);
    }
}
