/*
 * Field-less transport metric sent each time UsedDatagramEvent fires.
 */
namespace Metrics
{
    public class UsedDatagram : MetricEvent
    {
        #region Implementation of IMetricEvent

        public override string MetricName => "Transport_IsUsedDatagram";

        #endregion
    }
}
