/*
 * Forwards metric events from a set of game-event adapters to one EventAppeared event. Adapters
 * are registered first, started together by Start, and stopped and unhooked by Clear, which
 * empties the list so the hub can be filled again. Registering does not start an adapter.
 */
using System;
using System.Collections.Generic;

namespace Metrics
{
    /// <summary>
    /// Gathers the metric events of all registered adapters into EventAppeared.
    /// </summary>
    public class EventAdaptersHub
    {
        private readonly List<GameEventsAdapter> _adapters = new List<GameEventsAdapter>();

        public event Action<MetricEvent> EventAppeared;

        public void RegisterAdapter(GameEventsAdapter adapter)
        {
            _adapters.Add(adapter);
            adapter.MetricEventCreated += Adapter_MetricEventCreated;
        }

        public void Start()
        {
            foreach (var adapter in _adapters)
            {
                adapter.Start();
            }
        }

        public void Clear()
        {
            foreach (var adapter in _adapters)
            {
                adapter.Stop();
                // Unhooking keeps an adapter that is stopped and dropped from still reaching
                // EventAppeared.
                adapter.MetricEventCreated -= Adapter_MetricEventCreated;
            }
            _adapters.Clear();
        }

        private void Adapter_MetricEventCreated(MetricEvent metricEvent)
        {
            EventAppeared?.Invoke(metricEvent);
        }
    }
}
