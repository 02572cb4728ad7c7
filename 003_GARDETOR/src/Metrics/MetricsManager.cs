/*
 * Lazily created singleton that wires event adapters to metric services: each metric event raised
 * through the adapter hub is forwarded to the services hub on the main thread. Callers register
 * adapters and services, then call Start, which subscribes the services before starting the
 * adapters.
 */
using System;
using PrideRen.Threading;

namespace Metrics
{
    public class MetricsManager
    {
        private MetricsManager()
        {
            Initialize();
        }

        private static MetricsManager _instance;

        public static MetricsManager Get
        {
            get
            {
                if (_instance == null)
                    _instance = new MetricsManager();
                return _instance;
            }
        }

        private EventAdaptersHub _adaptersHub;
        private MetricServicesHub _services;

        private void Initialize()
        {
            _adaptersHub = new EventAdaptersHub();
            _adaptersHub.EventAppeared += IntegrationEventCreated_Handler;

            _services = new MetricServicesHub();
        }

        #region Private members

        /// <summary>
        /// Marshals delivery to the main thread, and any exception from the services is logged
        /// inside the dispatched action rather than escaping it.
        /// </summary>
        private void IntegrationEventCreated_Handler(MetricEvent metricEvent)
        {
            Dispatcher.Current.InvokeOnMainThread(() =>
            {
                try
                {
                    _services.FireEvent(metricEvent);
                }
                catch (Exception e)
                {
                    Logs.Add(e);
                }
            });
        }

        #endregion

        #region Public methods

        public void RegisterAdapter(GameEventsAdapter adapter)
        {
            _adaptersHub.RegisterAdapter(adapter);
        }

        public void RegisterService(MetricService service)
        {
            _services.AddService(service);
        }

        /// <summary>
        /// Services are subscribed first, so they are in place before any adapter starts raising
        /// events.
        /// </summary>
        public void Start()
        {
            _services.SubscribeAllServices();
            _adaptersHub.Start();
        }

        public void Clear()
        {
            _adaptersHub.Clear();
            _services.Clear();
        }

        #endregion
    }
}
