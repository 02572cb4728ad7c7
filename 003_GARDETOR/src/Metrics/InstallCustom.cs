/*
 * Second install metric, sent right after Install under the same first-run condition.
 */
using IntegrationSDK;

namespace Metrics
{
    public class InstallCustom : MetricEvent
    {
        public override string MetricName => "Install_custom";
    }
}
