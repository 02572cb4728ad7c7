/*
 * Carries the limits a remote data provider passes on: MaxActiveLoadings caps how many requests
 * the loading queue runs at once, and the other three go to each web request as its check
 * interval, timeout and attempt count.
 */
using GARDETOR.AsyncRequests.ProducerConsumer;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class ConnectionData
    {
        public int MaxActiveLoadings { get; set; }
        public int MaxLoadAttempts { get; set; }
        public int TimeoutCheckInterval { get; set; }
        public int ConnectionTimeout { get; set; }

        public ConnectionData(int maxActiveLoadings = 10, int maxLoadAttempts = 5, int timeoutCheckInterval = 1000,
            int connectionTimeout = 10000)
        {
            MaxActiveLoadings = maxActiveLoadings;
            MaxLoadAttempts = maxLoadAttempts;
            TimeoutCheckInterval = timeoutCheckInterval;
            ConnectionTimeout = connectionTimeout;
        }
    }
}
