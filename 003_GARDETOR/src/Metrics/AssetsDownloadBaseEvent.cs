/*
 * Abstract base for asset download metrics that holds a parameter struct and merges its dictionary
 * into the base event dictionary.
 */
#region

using System.Collections.Generic;

#endregion

namespace Metrics
{
    public abstract class AssetsDownloadBaseEvent : MetricEvent
    {
        public readonly AssetsDownloadingParameters Parameters;

        public AssetsDownloadBaseEvent(AssetsDownloadingParameters parameters)
        {
            Parameters = parameters;
        }

        public override Dictionary<string, object> ConvertToDictionary()
        {
            var res = base.ConvertToDictionary();
            var dict = Parameters.ToDictionary();
            // Each parameter entry is written by indexer, so a parameter key matching a base key
            // replaces the base value.
            foreach (var item in dict)
            {
                res[item.Key] = item.Value;
            }

            return res;
        }
    }
}
