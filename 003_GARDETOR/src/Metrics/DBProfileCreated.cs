/*
 * Field-less metric sent whenever the user created event fires.
 */
using IntegrationSDK;

namespace Metrics
{
    public class DBProfileCreated : MetricEvent
    {
        public override string MetricName => "DB_profile_created";
    }
}
