/*
 * Abstract base for rewarded video metrics that merges the shared video parameters into the base
 * dictionary.
 */
using System.Collections.Generic;

namespace Metrics
{
    public abstract class VideoAdvertBaseEvent : MetricEvent
    {
        public readonly VideoAdvertBaseParameters Parameters;

        public VideoAdvertBaseEvent(VideoAdvertBaseParameters parameters)
        {
            Parameters = parameters;
        }

        public override Dictionary<string, object> ConvertToDictionary()
        {
            var res = base.ConvertToDictionary();
            // Each parameter entry is written by indexer, replacing any base key of the same name.
            var dict = Parameters.ToDictionary();
            foreach (var item in dict)
            {
                res[item.Key] = item.Value;
            }

            return res;
        }
    }
}
