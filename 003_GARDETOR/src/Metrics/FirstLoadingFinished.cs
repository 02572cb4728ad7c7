/*
 * Field-less metric sent at the first lobby display on a first run.
 */
using IntegrationSDK;

namespace Metrics
{
    public class FirstLoadingFinished :MetricEvent
    {
        public override string MetricName => "First_loading_finish";
    }
}
