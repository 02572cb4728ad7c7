/*
 * Field-less metric sent on every Start, after the launch events.
 */
using IntegrationSDK;

namespace Metrics
{
    public class StartLoading : MetricEvent
    {
        public override string MetricName => "Start_loading";
    }
}
