/*
 * Exception type for asynchronous request errors, deriving directly from Exception.
 */
using System;

namespace GARDETOR.AsyncRequests.Exceptions
{
    public class AsyncRequestException : Exception
    {
        public AsyncRequestException()
        {
        }

        public AsyncRequestException(string message) : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception as InnerException for callers.
        /// </summary>
        public AsyncRequestException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
