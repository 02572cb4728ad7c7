/*
 * Counts bytes received across downloads in two long counters, one resettable per interval and one
 * running total, and raises BytesReceived with each added amount. Additions and resets go through
 * Interlocked, so several download threads can call AddBytesReceived at once.
 */
using System;
using System.Threading;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class TrafficController : ITrafficController
    {
        private long _totalBytesReceived;
        private long _lastReceivedBytes;
        
        public event Action<long> BytesReceived;

        public long GetLastReceivedBytes()
        {
            return _lastReceivedBytes;
        }
        
        public void ResetLastReceivedBytes()
        {
            Interlocked.Exchange(ref _lastReceivedBytes, 0);
        }
        
        public long GetTotalReceivedBytes()
        {
            return _totalBytesReceived;
        }
        
        public void ResetTotalReceivedBytes()
        {
            Interlocked.Exchange(ref _totalBytesReceived, 0);
        }
        
        /// <summary>
        /// Both counters grow by the same amount. After ResetLastReceivedBytes, adds of 100 and 250
        /// leave the last counter at 350, while the total keeps growing from its own last reset.
        /// </summary>
        public void AddBytesReceived(long bytesReceived)
        {
            Interlocked.Add(ref _lastReceivedBytes, bytesReceived);
            Interlocked.Add(ref _totalBytesReceived, bytesReceived);
            
            OnBytesReceived(bytesReceived);
        }

        protected virtual void OnBytesReceived(long bytesReceived)
        {
            if (BytesReceived != null)
                BytesReceived(bytesReceived);
        }
    }
}
