/*
 * Adds a typed result and a typed Resolve to the untyped request contract.
 */
namespace GARDETOR.AsyncRequests.Generic {
    public interface IAsyncRequest<T> : IAsyncRequest, IAsyncRequestStateHolder {
        T TypedData { get; }

        void Resolve(T data);
    }
}
