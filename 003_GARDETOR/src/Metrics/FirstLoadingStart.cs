/*
 * Field-less metric sent at Start when the launch counter is below 1.
 */
using IntegrationSDK;

namespace Metrics
{
    public class FirstLoadingStart : MetricEvent
    {
        public override string MetricName => "First_loading_start";
    }
}
