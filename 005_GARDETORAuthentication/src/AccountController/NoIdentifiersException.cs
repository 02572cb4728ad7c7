/*
 * Exception with a fixed message for a service that holds no identifiers for an account.
 */
using System;

namespace GARDETOR.Authentication.AccountController
{
    public class NoIdentifiersException : Exception
    {
        public NoIdentifiersException()
            : base("Service has no identifiers for account")
        {
        }
    }
}
