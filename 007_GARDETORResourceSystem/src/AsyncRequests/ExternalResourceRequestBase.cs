/*
 * Async request for a T that carries the address it is loaded from.
 */
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class ExternalResourceRequestBase<T> : AsyncRequest<T>
    {
        public string Address { get; protected set; }

        public ExternalResourceRequestBase(string address)
        {
            Address = address;
        }
    }
}
