/*
 * Keeps one combined delegate per metric event type and invokes it for events whose runtime type
 * matches exactly.
 */
using System;
using System.Collections.Generic;

namespace Metrics
{
    /// <summary>
    /// Handlers by metric event type. An event goes to the handlers of its own runtime type.
    /// </summary>
    public class EventSubscriptionsPool
    {
        private readonly Dictionary<Type, Delegate> _handlers = new Dictionary<Type, Delegate>();

        public void Subscribe<T>(Action<T> handler) where T : MetricEvent
        {
            _handlers.TryGetValue(typeof(T), out var current);
            // On the first subscription current is null, and Delegate.Combine(null, handler) gives
            // the handler alone; subscribing the same handler twice makes it run twice.
            _handlers[typeof(T)] = Delegate.Combine(current, handler);
        }

        public void Unsubscribe<T>(Action<T> handler) where T : MetricEvent
        {
            if (_handlers.TryGetValue(typeof(T), out var current))
            {
                // Removing the last handler leaves a null entry, which FireEvent skips.
                _handlers[typeof(T)] = Delegate.Remove(current, handler);
            }
        }

        public void FireEvent(MetricEvent metricEvent)
        {
            // The lookup uses GetType, so a handler subscribed for a base type gets no events of
            // derived types.
            if (_handlers.TryGetValue(metricEvent.GetType(), out var handler) && handler != null)
            {
                handler.DynamicInvoke(metricEvent);
            }
        }
    }
}
