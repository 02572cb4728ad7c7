/*
 * Exception type for a worker that could not be found; it derives from Exception, so catching
 * AsyncRequestException does not catch it.
 */
using System;

namespace GARDETOR.AsyncRequests.Exceptions
{
    public class WorkerNotFoundException : Exception
    {
        public WorkerNotFoundException()
        {
        }

        public WorkerNotFoundException(string message) : base(message)
        {
        }

        public WorkerNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
