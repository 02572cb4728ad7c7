/*
 * Exception with a fixed message saying a service could not be initialized; it takes no arguments
 * and no inner exception.
 */
using System;

using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Exceptions
{
    public class CanntInitializeServiceException : Exception
    {
        public CanntInitializeServiceException() : base("Can't initialize service")
        {
        }
    }
}
