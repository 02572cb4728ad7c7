/*
 * Builds the step graph that enters an account whose info is already loaded: it either creates a
 * user or asks a step handler to choose a user id, then enters with that choice, with branches for
 * enter and auth errors. All nodes share one AuthBlackboard, which supplies the step handlers and
 * holds the AuthProcess state that the lambdas read and update. The constructor creates every node
 * before wiring transitions. GetCrawler then picks the start node from the account's HaveUsers
 * flag and hands out a crawler on a freshly prepared request.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Exceptions;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Nodes;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs;
using GARDETOR.Graphs.Nodes;
using GARDETOR.Graphs.Transitions;

namespace GARDETOR.Authentication.Login
{
    internal class BasicAccountEnterGraph : Graph<AuthBlackboard>
    {
        /// <summary>
        /// Resolves at once with the account's HaveUsers flag, so its two transitions choose
        /// between user creation and user choice without a remote call.
        /// </summary>
        private NodeWithEnterAndExitData<AccountInfo, AuthBlackboard, bool> _checkAccountUsers;
        private Enter                                                       _enter;
        private CreateUser                                                  _createUser;
        private AuthError                                                   _authError;
        private EnterError                                                  _enterError;
        /// <summary>
        /// Its exit data is the EnterData chosen by the step handler, which flows straight into the
        /// _enter node.
        /// </summary>
        private NodeWithExitData<AuthBlackboard, EnterData>                 _chooseUserId;

        public BasicAccountEnterGraph(AuthBlackboard blackboard) : base(blackboard)
        {
            PrepareGraph();
        }

        /// <summary>
        /// The start node depends on the HaveUsers flag of the given account: user choice when it
        /// is true, user creation when it is false. That node's request is reset before its crawler
        /// is returned.
        /// </summary>
        public GraphCrawler GetCrawler(AccountInfo accountInfo)
        {
            if (accountInfo.HaveUsers)
            {
                _chooseUserId.PrepareNewRequest();
                return _chooseUserId.GetCrawler();
            }

            _createUser.PrepareNewRequest();
            return _createUser.GetCrawler();
        }

        /// <summary>
        /// Nodes must be created first, because ConnectNode adds transitions between the fields
        /// that CreateNodes assigns; with the calls swapped, those fields would still be null.
        /// </summary>
        private void PrepareGraph()
        {
            CreateNodes();
            ConnectNode();
        }

        private void CreateNodes()
        {
            _checkAccountUsers = CreateNodeWithExitData<AccountInfo, bool>("Do we have users?",
                (account, blackboard) =>
                {
                    return AsyncRequest<bool>.GetResolved(account.HaveUsers);
                });

            _createUser = new CreateUser("Create user", Blackboard);

            _chooseUserId = CreateNodeWithExitData("Choose user id",
                blackboard =>
                {
                    var chooseRequest = Blackboard.StepHandlers.ChooseUserId.CreateRequest(blackboard);

                    // The handler runs on any finish result, so success, failure and cancellation
                    // all reach it.
                    chooseRequest.AddStateChangedHandler(asyncRequest =>
                    {
                        var currentUsers = blackboard.AuthProcess.Account.Users;
                        if (currentUsers.Count == 0)
                            return;

                        // The cast uses as, so a result whose Data is not EnterData is skipped and
                        // UserChanged stays unchanged.
                        var enterData = asyncRequest.Data as EnterData;
                        if (enterData != null)
                        {
                            //login to last account
                            var lastUserInfo = currentUsers[0];
                            // Finds the user with the greatest loginTime. On equal times the
                            // earlier entry is kept. For example, with login times 5, 9 and 3, the
                            // second user is chosen.
                            for (int i = 1; i < currentUsers.Count; i++)
                            {
                                var userInfo = currentUsers[i];
                                if (userInfo.loginTime > lastUserInfo.loginTime)
                                    lastUserInfo = userInfo;
                            }

                            // The flag is only ever set to true here, never cleared.
                            if (enterData.UserId != lastUserInfo.Id)
                                blackboard.AuthProcess.UserChanged = true;
                        }
                    }, AsyncRequestFinishResult.InAnyCase);

                    return chooseRequest;
                });

            _enter = new Enter("Enter", Blackboard);
            _enterError = new EnterError("EnterError", Blackboard);
            _authError = new AuthError("Auth error", Blackboard);
        }

        private void ConnectNode()
        {
            _checkAccountUsers.AddTransition(_createUser)
                .SetCondition((bool haveUsers, AuthBlackboard blackboard) => { return haveUsers == false; });

            _checkAccountUsers.AddTransition(_chooseUserId)
                .SetCondition((haveUsers, blackboard) => haveUsers);

            _createUser.AddTransition(_chooseUserId)
                .SetCondition((answer, blackboard) => !answer.NoError);

            _chooseUserId.AddTransition(_enter);

            // Goes to _enterError when the answer carries an error and the account has at least
            // one user. The single & evaluates both operands.
            _enter.AddTransition(_enterError).SetCondition((answer, blackboard) =>
            {
                var tnf = string.IsNullOrEmpty(answer.Error) == false;
                var haveUsers = Blackboard.AuthProcess.Account.Users.Count > 0;

                return tnf & haveUsers;
            });
            // The error text is mapped as the exit data passed to _authError. This condition
            // checks only that the error text is non-empty.
            _enter.AddTransition(_authError, answer => answer.Error)
                .SetCondition((answer, blackboard) => string.IsNullOrEmpty(answer.Error) == false);
        }
    }
}
