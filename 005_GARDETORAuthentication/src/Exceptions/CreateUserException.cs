/*
 * Exception with no message of its own and no extra data.
 */
using System;

namespace GARDETOR.Authentication.Exceptions
{
    public class CreateUserException : Exception
    {
        public CreateUserException()
        {
        }
    }
}
