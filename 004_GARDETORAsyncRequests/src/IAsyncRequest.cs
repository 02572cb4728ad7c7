/*
 * Contract for a request that is started, reports progress and ends resolved, failed or canceled,
 * with handlers for state, progress and callback exceptions. The Add and Set members return the
 * request so calls can be chained.
 */
using System;
using System.Collections.Generic;

namespace GARDETOR.AsyncRequests {
    public interface IAsyncRequest : IAsyncRequestStateHolder {
        void Start();

        float Progress { get; }

        Exception Error { get; }

        string Name { get; set; }

        object Data { get; }

        AsyncRequestModel Model { get; }

        int Id { get; }

        IList<Exception> HandlerExceptions { get; }

        void Cancel();

        void ChangeProgress(float progress);

        /// <summary>
        /// RequestsPool.ApplyFinished calls this on each user request with the finished worker,
        /// which is how a worker's result reaches its users.
        /// </summary>
        void ApplyModel(IAsyncRequest request);

        void Resolve();

        void Resolve(object data);

        void Fail(Exception exception);

        IAsyncRequest AddStateChangedHandler(Action<IAsyncRequest> stateChangedHandler, AsyncRequestState stateMask);

        /// <summary>
        /// Takes a finish-result mask instead of a lifecycle mask, for handlers that only care how
        /// the request ended.
        /// </summary>
        IAsyncRequest AddStateChangedHandler(Action<IAsyncRequest> stateChangedHandler, AsyncRequestFinishResult finishStateMask);

        IAsyncRequest AddProgressValueChangedHandler(Action<IAsyncRequest> handler);

        IAsyncRequest AddCallbackExceptionHandler(Action<IAsyncRequest> handler);

        IAsyncRequest SetMainProcess(Action mainProcess);

        /// <summary>
        /// Producer sets this on user requests to move the key's worker into the pending set.
        /// </summary>
        IAsyncRequest SetMainProcess(Action<IAsyncRequest> mainProcess);
        
        IAsyncRequest SetCancelProcess(Action<IAsyncRequest> cancelProcess);
    }
}
