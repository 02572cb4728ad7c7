/*
 * An exception for graph errors, built from a message and, optionally, the exception that caused
 * it.
 */
using System;

namespace GARDETOR.Graphs.Exceptions
{
    public class GraphException : Exception
    {
        public GraphException(string message)
            : base(message)
        {
        }

        public GraphException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
