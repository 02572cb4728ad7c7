/*
 * Sent when the tutorial quest is finished or skipped.
 */
using IntegrationSDK;

namespace Metrics
{
    public class TutorialFinish : MetricEvent
    {
        public override string MetricName => "Tutorial_finish";
    }
}
