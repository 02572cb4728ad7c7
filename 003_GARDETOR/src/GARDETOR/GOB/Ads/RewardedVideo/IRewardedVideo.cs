/*
 * Contract for one rewarded video identified by Code: Request, Show and Reward move it along and
 * raise Requested, Started, Finished and Rewarded, which mirror the methods of a settable
 * RequestHandler. State reports progress as StateType flags, and IsEnabled can be switched
 * independently of IsAvailable.
 */
using System;

namespace GARDETOR.GOB.Ads.RewardedVideo
{
    public interface IRewardedVideo
    {
        string Code { get; }
        bool IsEnabled { get; set; }
        bool IsAvailable { get; }
        StateType State { get; }
        IRewardedVideoRequestHandler RequestHandler { get; set; }

        event Action<IRewardedVideo, RequestResult<bool>> Requested;
        event Action<IRewardedVideo> Started;
        event Action<IRewardedVideo, RequestResult<string>> Finished;
        event Action<IRewardedVideo> Rewarded;

        void Request();
        void Show();
        void Reward();
        void ResetSubscriptions();
    }
}
