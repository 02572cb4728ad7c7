/*
 * Exception with a fixed message for a controller that cannot be created because no builder is
 * available.
 */
using System;

namespace GARDETOR.Authentication.Exceptions
{
    public class CreateAccountControllerException : Exception
    {
        public CreateAccountControllerException()
            : base("Can't create account controller. Builder is empty")
        {
        }
    }
}
