/*
 * Field-less metric sent when the lobby is first shown after Start.
 */
using IntegrationSDK;

namespace Metrics
{
    public class FinishLoading : MetricEvent
    {
        public override string MetricName => "Finish_loading";
    }
}
