/*
 * Starts a login from browser cookies. A resolved check of the cookie service decides the route: a
 * guest cookie enters with an empty EnterData, and an account cookie loads the current account
 * info. After a successful load, control passes into a nested BasicAccountEnterGraph that shares
 * the same blackboard. A loaded account is stored in AuthProcess.Account before the nested graph
 * runs. A failed load ends in a failed request that carries the server's error and response data.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Exceptions;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Nodes;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Login
{
    internal class CookieConnectGraph : Graph<AuthBlackboard>
    {
        private Nodes.Enter                                                                 enter;
        private NodeWithExitData<AuthBlackboard, RequestAnswer<AccountInfo>>                loadAccount;
        private NodeWithEnterData<AccountInfo, AuthBlackboard>                              enterCookieAccount;
        private EnterError                                                                  enterError;
        private NodeWithEnterData<RequestAnswer<AccountInfo>, AuthBlackboard>               loadAccountError;
        private NodeWithExitData<AuthBlackboard, AnalyzeResult>                             checkCookies;

        private BasicAccountEnterGraph                                                      basicAccountEnterGraph;

        /// <summary>
        /// Both flags can be true at once, and each transition from checkCookies tests its own
        /// flag.
        /// </summary>
        private class AnalyzeResult
        {
            public bool HaveAccount;
            public bool IsGuest;
        }

        public CookieConnectGraph(AuthBlackboard blackboard) : base(blackboard)
        {
            // Created before PrepareGraph so the enterCookieAccount lambda finds it when the node
            // runs.
            basicAccountEnterGraph = new BasicAccountEnterGraph(blackboard);

            PrepareGraph();
        }

        public GraphCrawler GetCrawler()
        {
            checkCookies.PrepareNewRequest();
            return checkCookies.GetCrawler();
        }

        private void PrepareGraph()
        {
            CreateNodes();
            ConnectNode();
        }

        private void CreateNodes()
        {
            checkCookies = CreateNodeWithExitData("Analyze cookie",blackboard =>
            {
                return AsyncRequest<AnalyzeResult>.GetResolved(new AnalyzeResult()
                {
                    HaveAccount = blackboard.Service.Cookie.HaveAccountCookie(),
                    IsGuest = blackboard.Service.Cookie.IsGuest()
                });
            });
                
            enter = new Nodes.Enter("Enter by cookie", Blackboard);

            loadAccount = CreateNodeWithExitData("Load current cookie AccountInfo", blackboard =>
            {
                var request = blackboard.Service.Builder.GetCurrentCookiesAccount();

                // Stores the account in the blackboard only for a non-null answer without error.
                // On failure the previous Account is left as it was.
                request.AddStateChangedHandler(asyncRequest =>
                {
                    var answer = (asyncRequest.Data as RequestAnswer<AccountInfo>);
                    if (answer != null && answer.NoError == true)
                        blackboard.AuthProcess.Account = answer.Data;
                }, AsyncRequestFinishResult.InAnyCase);

                return request;
            });

            // Hands control to the nested graph's crawler, which starts at user choice or user
            // creation depending on the loaded account's HaveUsers flag.
            enterCookieAccount = CreateNode<AccountInfo>("Connect account", (data, blackboard) => basicAccountEnterGraph.GetCrawler(data));

            // Turns the failed answer into a failed request whose exception keeps both the error
            // and the raw response data.
            loadAccountError = CreateNode<RequestAnswer<AccountInfo>>("Load account error",
                (answer, blackboard) => AsyncRequest.GetFailed(new LoadCookieAccountError(answer.Error, answer.ResponseData)));

            enterError = new EnterError("Load account error", Blackboard);
        }

        private void ConnectNode()
        {
            // A guest enters with a default-constructed EnterData.
            checkCookies.AddTransition(enter, result => new EnterData())
                .SetCondition((result, blackboard) => result.IsGuest);
            checkCookies.AddTransition(loadAccount)
                .SetCondition((result, blackboard) => result.HaveAccount);

            enter.AddTransition(enterError)
                .SetCondition((answer, blackboard) => answer.NoError == false);

            // On success, only the AccountInfo payload, not the whole answer, is passed on as
            // enter data.
            loadAccount.AddTransition(enterCookieAccount, answer => answer.Data)
                .SetCondition((answer, blackboard) => answer.NoError);
            loadAccount.AddTransition(loadAccountError).
                SetCondition((answer, blackboard) => !answer.NoError);
        }
    }
}
