/*
 * Implements the three account operations of AccountControllerBase as two-step request queues.
 * First, a subclass supplies identifiers through RequestIdentifiers. Then the matching protected
 * overload turns those identifiers into a request that yields a RequestAnswer<AccountInfo>. When
 * the whole queue succeeds, CacheAccountInfo stores the answer's account in SavedAccount, but only
 * if the answer reports no error. Subclasses provide the identifier source and the three
 * identifier-based operations, and can build web requests with the builder passed to the
 * constructor.
 */
using System;

using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Web;
using GARDETOR.Authentication.Exceptions;

using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Exceptions;
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.Authentication.AccountController
{
    public abstract class AccountController<TIdentifiers> : AccountControllerBase where TIdentifiers : class
    {
        protected readonly WebRequestsBuilder webRequestBuidler;

        protected AccountController(WebRequestsBuilder builder)
        {
            webRequestBuidler = builder;
        }

        protected abstract AsyncRequest<TIdentifiers> RequestIdentifiers();

        protected abstract IAsyncRequest<RequestAnswer<AccountInfo>> GetAccount(TIdentifiers data);

        protected abstract IAsyncRequest<RequestAnswer<AccountInfo>> Login(TIdentifiers data);

        protected abstract IAsyncRequest<RequestAnswer<AccountInfo>> CreateAccount(TIdentifiers data);

        public override IAsyncRequest<RequestAnswer<AccountInfo>> GetAccount()
        {
            return CreateRequest(GetAccount);
        }

        public override IAsyncRequest<RequestAnswer<AccountInfo>> Login()
        {
            return CreateRequest(Login);
        }

        public override IAsyncRequest<RequestAnswer<AccountInfo>> CreateAccount()
        {
            return CreateRequest(CreateAccount);
        }

        /// <summary>
        /// Runs only after the queue finished successfully. An answer of another type, or null, is
        /// logged as a warning and skipped, and an answer carrying an error leaves the previously
        /// saved account unchanged.
        /// </summary>
        private void CacheAccountInfo(IAsyncRequest r)
        {
            var answer = r.Data as RequestAnswer<AccountInfo>;

            if (answer == null)
            {
                Logs.Add("Try to cache account. RequestAnswer is null.", LoggerLevel.WARNING);
                return;
            }

            Logs.AddFormat("Try to cache account. answer.Data != null: {0}; answer.NoError: {1}; answer.Error: '{2}'", LoggerLevel.INFO, (answer.Data != null), answer.NoError, answer.Error);

            if (answer.NoError)
            {
                SavedAccount = answer.Data;
                Logs.AddFormat("Set acc to save field. SavedAccount = {0}", LoggerLevel.INFO, SavedAccount);
            }
        }

        /// <summary>
        /// RequestIdentifiers is called right here, so each public call starts a fresh identifier
        /// request in its own queue. If the first request's data is not a TIdentifiers, the cast
        /// yields null and the operation receives null.
        /// </summary>
        private IAsyncRequest<RequestAnswer<AccountInfo>> CreateRequest(Func<TIdentifiers, IAsyncRequest<RequestAnswer<AccountInfo>>> request)
        {
            var q = new AsyncRequestQueue<RequestAnswer<AccountInfo>>();
            q.AddRequest(RequestIdentifiers());
            q.AddRequest(prevRequest =>
            {
                var data = prevRequest.Data as TIdentifiers;
                return request(data);
            });
            q.AddStateChangedHandler(CacheAccountInfo, AsyncRequestFinishResult.Success);
            return q;
        }
    }
}
