/*
 * Exception whose message is the given text prefixed with "Auth error: ".
 */
using System;

namespace GARDETOR.Authentication.Exceptions
{
    public class AuthException : Exception
    {
        public AuthException(string message) : base(string.Format("Auth error: {0}", message))
        {
        }
    }
}
