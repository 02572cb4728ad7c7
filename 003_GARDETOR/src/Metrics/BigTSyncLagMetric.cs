/*
 * Transport metric holding the lag value that the adapter receives with BigTSyncLagEvent, plus a
 * time key constant.
 */
namespace Metrics
{
    public class BigTSyncLagMetric : MetricEvent
    {
        public const string TimeKey = "time";
        public readonly double Time;

        public BigTSyncLagMetric(double time)
        {
            Time = time;
        }

        #region Implementation of IMetricEvent

        public override string MetricName => "Transport_BigTSyncLag";

        #endregion
    }
}
