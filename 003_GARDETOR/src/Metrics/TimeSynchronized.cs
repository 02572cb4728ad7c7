/*
 * Transport metric holding the time value from TimeSynchronizedEvent, with a time key constant.
 */
namespace Metrics
{
    public class TimeSynchronized : MetricEvent
    {
        public const string TimeKey = "time";
        public readonly double Time;

        public TimeSynchronized(double time)
        {
            Time = time;
        }

        #region Implementation of IMetricEvent

        public override string MetricName => "Transport_TimeSynchronized";

        #endregion
    }
}
