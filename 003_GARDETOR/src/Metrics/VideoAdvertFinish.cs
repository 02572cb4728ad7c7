/*
 * Rewarded video finish metric that adds reward item, value and sub-item to the shared video
 * parameters.
 */
using System.Collections.Generic;

namespace Metrics
{
    public class VideoAdvertFinish : VideoAdvertBaseEvent
    {
        public readonly string RewardItem;
        public readonly int RewardValue;
        public readonly string RewardSubItem;

        public const string RewardItem_Key = "reward_item";
        public const string RewardSubItem_Key = "reward_sub_item";
        public const string RewardValue_Key = "reward_value";

        /// <summary>
        /// The adapter always passes value 1 and an empty sub-item, so only the reward item varies
        /// there.
        /// </summary>
        public VideoAdvertFinish(VideoAdvertBaseParameters parameters, string rewardItem, int rewardValue,
            string rewardSubItem) : base(parameters)
        {
            RewardItem = rewardItem;
            RewardValue = rewardValue;
            RewardSubItem = rewardSubItem;
        }


        public override string MetricName => "VideoAdvertFinish";

        /// <summary>
        /// Reward entries are written after the parameters, so they win if a key ever matched.
        /// </summary>
        public override Dictionary<string, object> ConvertToDictionary()
        {
            Dictionary<string, object> res = base.ConvertToDictionary();
            res[RewardItem_Key] = RewardItem;
            res[RewardSubItem_Key] = RewardSubItem;
            res[RewardValue_Key] = RewardValue;
            return res;
        }
    }
}
