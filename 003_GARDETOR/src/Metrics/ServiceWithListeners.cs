/*
 * Metric service that passes events to its registered listeners through a shared subscription
 * pool, gated by the state of one integration. Events are dropped while the integration is
 * disabled and fired at once when it is initialized. Otherwise they are queued until the
 * integration reports initialization, then fired in arrival order.
 */
using System.Collections.Generic;

namespace Metrics
{
    public class ServiceWithListeners : MetricService
    {
        private readonly IntegrationBase _integrationBase;
        private readonly HashSet<EventListener> _listeners;
        private readonly EventSubscriptionsPool _pool;
        private readonly List<MetricEvent> _waitForSend;

        public ServiceWithListeners(IntegrationBase integrationBase)
        {
            _listeners = new HashSet<EventListener>();
            _pool = new EventSubscriptionsPool();
            _waitForSend = new List<MetricEvent>();

            _integrationBase = integrationBase;
            // This handler stays attached for the service's lifetime, so queued events are fired
            // whenever the integration reports it has become initialized.
            _integrationBase.InitializationChanged += ServiceInitializationChanged_Handler;
        }
        public override void Subscribe()
        {
            foreach (var listener in _listeners)
            {
                listener.Subscribe();
            }
        }

        public override void Unsubscribe()
        {
            foreach (var listener in _listeners)
            {
                listener.Unsubscribe();
            }
        }
        
        
        public void RegisterListener(EventListener listener)
        {
            // Register listeners before calling Subscribe, because a listener added afterwards is
            // not subscribed, and SetPool must run before its Subscribe.
            _listeners.Add(listener);
            listener.SetPool(_pool);
        }
        
        public override void FireEvent(MetricEvent metricEvent)
        {
            // The enabled check comes first, so events fired while disabled are lost rather than
            // queued.
            if (!_integrationBase.IsEnabled())
                return;
            
            if (_integrationBase.IsInitialized())
            {
                _pool.FireEvent(metricEvent);
            }
            else
            {
                _waitForSend.Add(metricEvent);
            }
        }

        private void ServiceInitializationChanged_Handler(IIntegration integration, bool initialized)
        {
            if (initialized)
                FireSavedEvents();
        }

        private void FireSavedEvents()
        {
            for (var i = 0; i < _waitForSend.Count; i++)
            {
                var savedEvent = _waitForSend[i];
                _pool.FireEvent(savedEvent);
            }
            // The queue is cleared only after every saved event has been fired.
            _waitForSend.Clear();
        }

    }
}
