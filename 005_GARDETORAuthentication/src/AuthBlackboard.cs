/*
 * Shared state for one authentication flow: the service that created it, the per-flow process
 * data, the account-controller builder and step handlers that AuthenticationService.CreateAuth
 * sets, and a UserCreated event that other code raises through OnUserCreated.
 */
using System;
using GARDETOR.Authentication.AccountController;

namespace GARDETOR.Authentication
{
    public class AuthBlackboard
    {
        public readonly AuthProcessData AuthProcess;
        internal readonly AuthenticationService Service;

        internal IAccountControllerBuilder AccountControllerBuilder { get; set; }
        internal ClientStepHandlers StepHandlers { get; set; }


        public event Action<string> UserCreated;

        internal void OnUserCreated(string nickname)
        {
            if (UserCreated != null) UserCreated.Invoke(nickname);
        }

        public AuthBlackboard(AuthenticationService service)
        {
            Service = service;
            AuthProcess = new AuthProcessData();
        }
    }
}
