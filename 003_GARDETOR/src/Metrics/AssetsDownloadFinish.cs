/*
 * Asset download finish metric that adds the time spent to the shared download parameters; the
 * adapter passes bundle Time divided by 1000 and truncated.
 */
#region

using System.Collections.Generic;

#endregion

namespace Metrics
{
    public class AssetsDownloadFinish : AssetsDownloadBaseEvent
    {
        public const string TimeSpent_Key = "time_spent";

        public readonly int TimeSpent;

        #region Implementation of IMetricEvent

        public AssetsDownloadFinish(AssetsDownloadingParameters parameters, int timeSpent) : base(parameters)
        {
            TimeSpent = timeSpent;
        }

        public override Dictionary<string, object> ConvertToDictionary()
        {
            var res = base.ConvertToDictionary();
            // Add throws ArgumentException if the base or parameter dictionary already holds
            // time_spent, unlike the indexer writes elsewhere.
            res.Add(TimeSpent_Key, TimeSpent);
            return res;
        }

        public override string MetricName => "Assets_download_finish";

        #endregion
    }
}
