/*
 * Builds a node graph over a shared AuthBlackboard that connects an external account: it creates
 * and initializes an account controller, asks it for its account, and either compares that account
 * with the one already on AuthProcess or creates a new one. When the accounts differ or a new
 * account was created, the previous account cookie is cleared, the controller logs in, and the
 * saved account is entered through a nested BasicAccountEnterGraph. Failed initialization,
 * creation or login go to nodes that return already-failed requests wrapping specific exceptions.
 * A run starts from GetCrawler, which feeds the blackboard's controller builder to the first node.
 */
using System;
using PrideRen.Threading;
using GARDETOR.Authentication.AccountController;
using GARDETOR.Authentication.Exceptions;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Nodes;
using GARDETOR.Authentication.Web;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Graphs;

namespace GARDETOR.Authentication.Login
{
	using Nodes = GARDETOR.Graphs.Nodes;

	internal class ExternalAccountConnectGraph : Graph<AuthBlackboard>
	{
		private Nodes.NodeWithEnterData<IAccountControllerBuilder, AuthBlackboard> createAccountController;
		private Nodes.NodeWithoutResult<AuthBlackboard> initController;

		private Nodes.NodeWithExitData<AuthBlackboard, RequestAnswer<AccountInfo>> requestAccountInfo;
		private Nodes.NodeWithEnterAndExitData<AccountInfo, AuthBlackboard, bool> compareAccounts;
		private Nodes.NodeWithExitData<AuthBlackboard, RequestAnswer<AccountInfo>> createAccount;

		private Nodes.NodeWithoutResult<AuthBlackboard> clearPrevAccount;
		private Nodes.NodeWithExitData<AuthBlackboard, RequestAnswer<AccountInfo>> loginWithAttachGuest;
		private Nodes.NodeWithoutResult<AuthBlackboard> enterAccount;
		
		private Nodes.NodeWithoutResult<AuthBlackboard> _initializeServiceException;
		private Nodes.NodeWithEnterData<RequestAnswer<AccountInfo>, AuthBlackboard> _createAccountException;
		private Nodes.NodeWithEnterData<RequestAnswer<AccountInfo>, AuthBlackboard> _loginException;
		
		public ExternalAccountConnectGraph (AuthBlackboard blackboard)
			: base (blackboard)
		{
			PrepareGraph ();
		}
		
		public GraphCrawler GetCrawler ()
		{
			// Each call gives the first node a fresh request with the builder as its enter data,
			// so a crawler can be requested again for a new run.
			createAccountController.PrepareNewRequest (Blackboard.AccountControllerBuilder);
			var crawler = createAccountController.GetCrawler ();
			// The crawled path so far is logged at every node change, which records the exact
			// route a run took.
			crawler.NodeChanging = (NodeFrom, NodeTo) => {
				Logs.Add ("External acc passed path: " + crawler.GetCrawledPathString (), LoggerLevel.INFO);
			};
			return crawler;
		}
		
		private void PrepareGraph ()
		{
			CreateNodes ();
			ConnectNode ();
		}
		
		private void CreateNodes ()
		{			
			createAccountController = CreateNode<IAccountControllerBuilder> (
				"Connect game service",
				(accountControllerBuilder, blackboard) =>
			{
				// A missing builder yields an already-failed request here, so no controller is
				// created.
				if (accountControllerBuilder == null) {
					return AsyncRequest.GetFailed (new CreateAccountControllerException ());
				}

				AsyncRequest req = new AsyncRequest ();
				req.SetMainProcess (r => {
					// Creation runs on the main thread, and the request resolves only after the
					// controller is stored on AuthProcess, which initController and every later
					// node read.
					Dispatcher.Current.InvokeOnMainThread (() => {
						var acc = accountControllerBuilder.CreateController (blackboard.Service.Builder);
						blackboard.AuthProcess.AccountController = acc;
						r.Resolve();
					});
				});
				return req;
			});

			initController = CreateNode (
				"Connect Account Controller Service",
				(blackboard) => {
				return blackboard.AuthProcess.AccountController.Init ();
			});
			
			requestAccountInfo = CreateNodeWithExitData ("Request account info", (blackboard) => {
				return blackboard.AuthProcess.AccountController.GetAccount ();
			});
			
			compareAccounts = CreateNodeWithExitData<AccountInfo, bool> ("Are cookie acc and current same?", (acc, blackboard) => {
				AsyncRequest<bool> request = new AsyncRequest<bool> ();
				request.SetMainProcess (asyncRequest => {
					AccountInfo curr = blackboard.AuthProcess.Account;
					AccountInfo other = acc;
					
					// If AuthProcess has no account yet, the result stays false and AccountChanged
					// is left untouched, so the run moves on to clearing and login. When the
					// accounts match, no transition leaves this node.
					bool accAreSame = false;
					if (curr != null) {
						accAreSame = AccountInfo.Equals (curr, other);
						// AccountChanged is true when the accounts differ.
						blackboard.AuthProcess.AccountChanged = !accAreSame;
					}
					request.Resolve (accAreSame);
				});
				return request;
			});
			
			createAccount = CreateNodeWithExitData ("Create account", (blackboard) => {
				return blackboard.AuthProcess.AccountController.CreateAccount ();
			});
			
			clearPrevAccount = CreateNode ("Clear prev account", (blackboard) => {
				AsyncRequest request = new AsyncRequest ();
				request.SetMainProcess (asyncRequest => {
					Dispatcher.Current.InvokeOnMainThread (() => {
						Cookies cookies = blackboard.Service.Cookie;
						
						// Cookies are cleared only when an account cookie exists; otherwise the
						// node simply resolves.
						if (cookies.HaveAccountCookie ()) {
							cookies.Clear ();
						}
						asyncRequest.Resolve ();
					});
				});
				return request;
			});
			
			loginWithAttachGuest = CreateNodeWithExitData ("Login with attach guest", (blackboard) => {
				// Guest attachment is flagged only when a user cookie exists without an account
				// cookie.
				if (blackboard.Service.Cookie.HaveUserCookie () && !blackboard.Service.Cookie.HaveAccountCookie ()) {
					blackboard.AuthProcess.AttachingGuestToAccount = true;
				}

				var login = blackboard.AuthProcess.AccountController.Login ();

				// Stores the account from the login answer on AuthProcess once the request
				// resolves.
				login.AddStateChangedHandler (
					r => Blackboard.AuthProcess.Account = ((RequestAnswer<AccountInfo>) r.Data).Data, 
					AsyncRequestFinishResult.Resolved
				);

				return login;
			});
			
			enterAccount = CreateNode ("Enter account", (blackboard) => {
				BasicAccountEnterGraph enterGraph = new BasicAccountEnterGraph (blackboard);
				// The node's request is the crawler of a nested graph, started with the
				// controller's saved account.
				return enterGraph.GetCrawler (blackboard.AuthProcess.AccountController.SavedAccount);
			});
			
			_initializeServiceException =
				CreateNode ("Service inirialization exception", (blackboard) => AsyncRequest.GetFailed (new CanntInitializeServiceException ()));
			_createAccountException =
				CreateNode<RequestAnswer<AccountInfo>> (
					"Create account exception",
					(answer, blackboard) => AsyncRequest.GetFailed (new CreateAccountException (answer.Error, answer.ResponseData)));
			_loginException =
				CreateNode<RequestAnswer<AccountInfo>> (
					"Login account exception",
					(answer, blackboard) => AsyncRequest.GetFailed (new LoginAccountException (answer.Error, answer.ResponseData)));

		}
		
		private void ConnectNode ()
		{
			createAccountController.AddTransition (initController);

			// The two conditions on IsServiceInitialized are complementary, so exactly one of
			// these transitions matches after Init.
			initController.AddTransition (requestAccountInfo)
				.SetCondition ((blackboard) => IsServiceInitialized ());
			
			initController.AddTransition (_initializeServiceException)
				.SetCondition ((blackboard) => !IsServiceInitialized ());

			// The answer's account data, not the whole answer, becomes the enter data of
			// compareAccounts.
			requestAccountInfo.AddTransition (compareAccounts, answer => answer.Data)
				.SetCondition ((answer, blackboard) => answer.Data != null);
			
			requestAccountInfo.AddTransition (createAccount)
				.SetCondition ((answer, blackboard) => answer.Data == null);
			
			compareAccounts.AddTransition (clearPrevAccount)
				.SetCondition ((accAreSame, blackboard) => !accAreSame);
			
			// A successfully created account skips the comparison and goes straight to clearing
			// and login.
			createAccount.AddTransition (clearPrevAccount)
				.SetCondition ((answer, blackboard) => answer.NoError);
			
			createAccount.AddTransition (_createAccountException)
				.SetCondition ((answer, blackboard) => !answer.NoError);
			
			clearPrevAccount.AddTransition (loginWithAttachGuest);
			
			loginWithAttachGuest.AddTransition (enterAccount)
				.SetCondition ((answer, blackboard) => answer.NoError);
			
			loginWithAttachGuest.AddTransition (_loginException)
				.SetCondition ((answer, blackboard) => !answer.NoError);
		}

		private bool IsServiceInitialized ()
		{
			return Blackboard.AuthProcess.AccountController.IsInitialized;
		}
	}
}
