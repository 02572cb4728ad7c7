using System;

namespace Metrics
{
    /// <summary>
    /// Turns game events into metric events between Start and Stop.
    /// </summary>
    public abstract class GameEventsAdapter
    {
        public event Action<MetricEvent> MetricEventCreated;

        public abstract void Start();

        public abstract void Stop();

        /// <summary>
        /// A null event (a stage no metric is made for) is ignored.
        /// </summary>
        protected void OnMetricEventCreated(MetricEvent metricEvent)
        {
            if (metricEvent == null)
            {
                return;
            }
            MetricEventCreated?.Invoke(metricEvent);
        }
    }
}
