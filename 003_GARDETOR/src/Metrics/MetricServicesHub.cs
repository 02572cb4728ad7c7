/*
 * Sends each metric event to every added service, in the order they were added.
 * SubscribeAllServices subscribes only the services present when it is called, and AddService does
 * not subscribe a service.
 */
using System.Collections.Generic;

namespace Metrics
{
    /// <summary>
    /// Hands every metric event to each registered service.
    /// </summary>
    public class MetricServicesHub
    {
        private readonly List<MetricService> _services = new List<MetricService>();

        public void AddService(MetricService service)
        {
            _services.Add(service);
        }

        public void SubscribeAllServices()
        {
            foreach (var service in _services)
            {
                service.Subscribe();
            }
        }

        public void FireEvent(MetricEvent metricEvent)
        {
            foreach (var service in _services)
            {
                service.FireEvent(metricEvent);
            }
        }

        public void Clear()
        {
            foreach (var service in _services)
            {
                service.Unsubscribe();
            }
            // Each service is unsubscribed before the list is emptied, so the hub can be filled
            // and subscribed again.
            _services.Clear();
        }
    }
}
