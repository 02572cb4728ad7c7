/*
 * Builds the web stack once per service. One Cookies store and one AuthSettings are shared by the
 * RequestSender and the WebRequestsBuilder, so every request made through this service reads and
 * updates the same cookies. CreateAuth wraps a fresh blackboard around this service for each
 * FullAuth it returns.
 */
using System;
using GARDETOR.Authentication.Login;
using GARDETOR.Authentication.Settings;
using GARDETOR.Authentication.Web;
using GARDETOR.Authentication.AccountController;

namespace GARDETOR.Authentication
{
	public class AuthenticationService
	{
        public readonly AuthSettings Settings;
        public readonly WebRequestsBuilder Builder;

        public readonly Cookies Cookie;

		public AuthenticationService()
        {
            Cookie = new Cookies();
            Settings = new AuthSettings();
            var requestSender = new RequestSender(Settings, Cookie);
			Builder = new WebRequestsBuilder(Settings, requestSender);
		}

        public FullAuth CreateAuth(IAccountControllerBuilder builder, ClientStepHandlers stepHandlers)
        {
            // Only stepHandlers is checked; builder is stored as given, null included.
            if (stepHandlers == null) throw new ArgumentNullException("stepHandlers");
            var blackboard = new AuthBlackboard(this)
            {
                AccountControllerBuilder = builder,
                StepHandlers = stepHandlers,
            };
            return new FullAuth(blackboard);
        }
	}
}
