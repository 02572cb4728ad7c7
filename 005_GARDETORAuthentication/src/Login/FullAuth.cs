/*
 * Chains the full sign-in on one shared blackboard: the cookie connect graph runs first, then the
 * external account connect graph, then a check that creates a user only when no user cookie
 * exists. A second entry point starts at the external account step and skips cookie processing.
 */
using GARDETOR.Graphs;
using GARDETOR.Authentication.Nodes;
using GARDETOR.AsyncRequests;

namespace GARDETOR.Authentication.Login
{
	using Nodes = GARDETOR.Graphs.Nodes;

	public class FullAuth : Graph<AuthBlackboard>
	{
		private Nodes.NodeWithoutResult<AuthBlackboard> processCookie;
		private Nodes.NodeWithoutResult<AuthBlackboard> processExternalAccount;
		private Nodes.NodeWithoutResult<AuthBlackboard> needUser;
		private CreateUser createUser;
		
		private CookieConnectGraph cookieConnectGraph;
		private ExternalAccountConnectGraph externalAccountConnectGraph;

		public AuthProcessData ProcessData
		{
			get { return Blackboard.AuthProcess; }
		}
		
		public FullAuth (AuthBlackboard blackboard) : base (blackboard)
		{
			// Both sub-graphs get the same blackboard as this graph, so state written by one is
			// visible to the others.
			cookieConnectGraph = new CookieConnectGraph (blackboard);
			externalAccountConnectGraph = new ExternalAccountConnectGraph (blackboard);
			PrepareGraph ();
		}
		
		public GraphCrawler GetFullAuthCrawler ()
		{
			processCookie.PrepareNewRequest ();
			return processCookie.GetCrawler();
		}

		public GraphCrawler GetAccountConnectCrawler ()
		{
			processExternalAccount.PrepareNewRequest ();
			return processExternalAccount.GetCrawler();
		}
		
		private void PrepareGraph ()
		{
			CreateNodes ();
			ConnectNode ();
		}
		
		private void CreateNodes ()
		{
			processCookie = CreateNode ("Process cookie", (blackboard) => {
				return cookieConnectGraph.GetCrawler ();
			});
			
			processExternalAccount = CreateNode ("Process external account", (blackboard) => {
				return externalAccountConnectGraph.GetCrawler ();
			});
			// Errors from the external account crawl are ignored for this node, which has an
			// unconditional transition to the user check.
			processExternalAccount.IgnoreErrors = true;
			
			needUser = CreateEmpty ("Need to create user?");
			createUser = new CreateUser ("Create user", Blackboard);
		}
		
		private void ConnectNode ()
		{
			processCookie.AddTransition (processExternalAccount);
			processExternalAccount.AddTransition (needUser);
			// A user is created only when no user cookie is present.
			needUser.AddTransition (createUser)
				.SetCondition (blackboard => !blackboard.Service.Cookie.HaveUserCookie ());
		}
	}
}
