/*
 * Declares the public surface of an account controller and a builder interface that creates one
 * from a WebRequestsBuilder. Init runs the subclass's InitInternal with at most one run in
 * progress: concurrent callers share the pending request, and after a success later calls get an
 * already resolved request.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;

using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Web;

namespace GARDETOR.Authentication.AccountController
{
    public interface IAccountControllerBuilder
    {
        AccountControllerBase CreateController(WebRequestsBuilder webRequestsBuilder);
    }

    public abstract class AccountControllerBase
    {
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Returns a resolved request with null data once initialized, the pending request while
        /// one is running, and otherwise starts InitInternal.
        /// </summary>
        public IAsyncRequest Init()
        {
            if (IsInitialized)
            {
                return AsyncRequest.GetResolved(null);
            }

            if (_initProcess != null)
            {
                return _initProcess;
            }

            IAsyncRequest initProcess = _initProcess = InitInternal();
            
            // The flag is set only on success; a failed or canceled init is dropped, so the next
            // call starts a new one.
            initProcess.AddStateChangedHandler(
                request =>
                {
                    IsInitialized = true;
                    _initProcess = null;
                },
                AsyncRequestFinishResult.Success);
            initProcess.AddStateChangedHandler(request => _initProcess = null, AsyncRequestFinishResult.Failed | AsyncRequestFinishResult.Canceled);

            return initProcess;
        }

        protected abstract IAsyncRequest InitInternal();

        public abstract string GetUserName();

        public AccountInfo SavedAccount { get; protected set; }

        public abstract IAsyncRequest<RequestAnswer<AccountInfo>> GetAccount();

        public abstract IAsyncRequest<RequestAnswer<AccountInfo>> Login();

        public abstract IAsyncRequest<RequestAnswer<AccountInfo>> CreateAccount();

        /// <summary>
        /// Holds the running init request and is null when none is in progress.
        /// </summary>
        private IAsyncRequest _initProcess;
    }
}
