/*
 * Exception that pairs its message with an ErrorData record holding an error category and the
 * server's own error text, which can differ from the exception message.
 */
using System;

namespace GARDETOR.Authentication.Exceptions
{
    public class ResponseException : Exception
    {
        public ErrorData errorData;

        public ResponseException(
            string message,
            ErrorType errorType,
            string serverErrorMessage,
            Exception innerException = null)
            : base(message, innerException)
        {
            // A new ErrorData is built for each exception, so errorData is set as soon as
            // construction ends.
            errorData = new ErrorData();

            errorData.type = errorType;
            errorData.serverErrorMessage = serverErrorMessage;
        }

        public enum ErrorType
        {
            UnknownError,
            TechWorks,
            ParseError,
        }

        public class ErrorData
        {
            public ErrorType type;
            public string serverErrorMessage;
        }
    }
}
