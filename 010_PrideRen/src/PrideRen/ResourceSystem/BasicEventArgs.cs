/*
 * Carries the outcome of an operation: the error, if there was one, and a Success flag that is
 * true exactly when the error is null.
 */
using System;

namespace PrideRen.ResourceSystem
{
    public class BasicEventArgs
    {
        public BasicEventArgs(Exception error)
        {
            Error = error;
            Success = error == null;
        }

        public Exception Error { get; private set; }
        public bool Success { get; private set; }
    }
}
