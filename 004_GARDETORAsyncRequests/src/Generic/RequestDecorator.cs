/*
 * Adds a typed view over RequestDecorator: TypedData casts the untyped Data to T, and Resolve(T)
 * hands the value to the base Resolve. The static helpers return requests that are already
 * resolved or already failed.
 */
using System;
using GARDETOR.AsyncRequests.Exceptions;

namespace GARDETOR.AsyncRequests.Generic
{
    public class RequestDecorator<T> : RequestDecorator, IAsyncRequest<T>
    {
        public T TypedData
        {
            // The cast throws if Data holds a value that is not a T.
            get { return (T) this.Data; }
        }

        public void Resolve(T data)
        {
            base.Resolve(data);
        }

        public RequestDecorator(string name, IAsyncRequest masterRequest) : base(name, masterRequest)
        {
        }

        public RequestDecorator(IAsyncRequest masterRequest) : base(masterRequest)
        {
        }
        
        public static IAsyncRequest<T> GetResolved(T result)
        {
            AsyncRequest<T> req = new AsyncRequest<T>();
            req.Resolve(result);
            return req;
        }

		public static IAsyncRequest<T> GetFailed(Exception ex)
		{
			AsyncRequest<T> req = new AsyncRequest<T>();
			req.Fail(ex);
			return req;
		}
    }
}
