using System;
using System.Collections.Generic;

namespace Metrics
{
    /// <summary>
    /// An analytics event. Its time is taken at creation, so an event held back until a service is
    /// initialised still reports when it happened.
    /// </summary>
    public abstract class MetricEvent
    {
        protected MetricEvent()
        {
            Timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public abstract string MetricName { get; }

        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public long Timestamp { get; private set; }

        public virtual Dictionary<string, object> ConvertToDictionary()
        {
            return new Dictionary<string, object>();
        }
    }
}
