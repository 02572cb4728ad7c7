/*
 * Exception with a fixed message stating that the account service has not been initialized.
 */
using System;

namespace GARDETOR.Authentication.AccountController
{
    public class ServiceNotInitializedException : Exception
    {
        public ServiceNotInitializedException()
            : base("Account service wasn't initialize")
        {
        }
    }
}
