/*
 * Companion of TutorialStart, sent right after it for the same label.
 */
using IntegrationSDK;

namespace Metrics
{
    public class TutorialStartCustom : MetricEvent
    {
        public override string MetricName => "Tutorial_start_custom";
    }
}
