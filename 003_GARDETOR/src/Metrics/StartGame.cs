/*
 * Field-less metric sent together with FinishLoading on the first lobby display.
 */
using IntegrationSDK;

namespace Metrics
{
    public class StartGame : MetricEvent
    {
        public override string MetricName => "Start_game";
    }
}
