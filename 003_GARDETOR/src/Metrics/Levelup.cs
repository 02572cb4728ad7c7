/*
 * Metric carrying the new base level, built only for changes whose old level is non-zero.
 */
using IntegrationSDK;

namespace Metrics
{
    public class Levelup : MetricEvent
    {
        public Levelup(int level)
        {
            Level = level;
        }

        public int Level { get; private set; }

        #region Implementation of IMetricEvent

        public override string MetricName => "Levelup";

        #endregion
    }
}
