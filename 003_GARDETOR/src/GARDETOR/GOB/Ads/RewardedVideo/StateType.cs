/*
 * Bit flags for rewarded-video progress; each state has its own bit, so several can be set at
 * once, e.g. Pending | RequestFinished is 1 | 4 = 5.
 */
namespace GARDETOR.GOB.Ads.RewardedVideo
{
    using System;

    [Flags]
    public enum StateType
    {
        None = 0,

        Pending = 1 << 0,

        RequestInProgress = 1 << 1,

        RequestFinished = 1 << 2,

        ShowInProgress = 1 << 3,

        Shown = 1 << 4,

        Rewarded = 1 << 5
    }
}
