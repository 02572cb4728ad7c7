/*
 * Sent with TutorialStartCustom on the start_tutorial_once step label.
 */
using IntegrationSDK;

namespace Metrics
{
    public class TutorialStart : MetricEvent
    {
        public override string MetricName => "Tutorial_start";
    }
}
