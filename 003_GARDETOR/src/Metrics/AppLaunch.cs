/*
 * Metric event with no extra fields, reported under App_launch.
 */
using IntegrationSDK;

namespace Metrics
{
    public class AppLaunch : MetricEvent
    {
        public override string MetricName => "App_launch";
    }
}
