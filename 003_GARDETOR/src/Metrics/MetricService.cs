/*
 * A metrics backend that MetricServicesHub subscribes, feeds events to, and unsubscribes.
 */
namespace Metrics
{
    public abstract class MetricService
    {
        public abstract void Subscribe();

        public abstract void Unsubscribe();

        public abstract void FireEvent(MetricEvent metricEvent);
    }
}
