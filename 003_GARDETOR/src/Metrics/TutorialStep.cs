/*
 * Metric holding a step number, distinct from the global TutorialStep event type the adapter
 * selects with global::.
 */
using IntegrationSDK;

namespace Metrics
{
    public class TutorialStep : MetricEvent
    {
        public readonly int StepNumber;

        public TutorialStep(int stepNumber)
        {
            StepNumber = stepNumber;
        }

        public override string MetricName => "Tutorial_step";
    }
}
