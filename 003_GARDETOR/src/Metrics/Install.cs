/*
 * Field-less metric sent at Start only when the launch counter is below 1.
 */
using IntegrationSDK;

namespace Metrics
{
    public class Install : MetricEvent
    {
        public override string MetricName => "Install";
    }
}
