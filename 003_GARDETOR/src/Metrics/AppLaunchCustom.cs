/*
 * Launch metric that adds the launch counter to the base dictionary under the key count.
 */
using System.Collections.Generic;
using IntegrationSDK;

namespace Metrics
{
    public class AppLaunchCustom : MetricEvent
    {
        public readonly int SessionNumber;

        public const string SessionNumber_Key = "count";

        public AppLaunchCustom(int sessionNumber)
        {
            SessionNumber = sessionNumber;
        }

        public override string MetricName => "App_launch_custom";

        /// <summary>
        /// Writes by indexer, so a same-named key from the base is replaced rather than throwing.
        /// </summary>
        public override Dictionary<string, object> ConvertToDictionary()
        {
            Dictionary<string, object> res = base.ConvertToDictionary();
            res[SessionNumber_Key] = SessionNumber;
            return res;
        }
    }
}
