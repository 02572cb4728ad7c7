/*
 * Runs one HTTP GET and turns the reply into a RequestAnswer. When the main process runs, it
 * builds the URI, which subclasses may override. It then starts a WebLoader with this request's
 * timeout and retry values, and on completion disposes the loader and processes the response.
 * Transport errors and parse errors fail the request, and the reply may update the shared cookies.
 * A server maintenance error fails the request, while any other server error resolves with Error
 * set instead of Data.
 */
using System;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.AmfSerialization;
using GARDETOR.Authentication.Exceptions;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Settings;
using System.Net;
using System.Net.Sockets;
using System.IO;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Web
{
     public class AsyncWebRequest<T> : AsyncRequest<RequestAnswer<T>>
    {
        /// <summary>
        /// Per-request context: the settings with the API address and client data, the converter
        /// from the parsed reply to T, whether the reply may change cookies, and the cookie store.
        /// </summary>
        public class RequestSettings
        {
            public AuthSettings data;
            public Func<TreeNode, T> converter;
            public bool updateCookie;
            public Cookies cookie;
        }

        private readonly string constructorUri;
        private string lastUri;

        protected readonly RequestSettings settings;

        public AsyncWebRequest(string uri, RequestSettings settings)
            : this(settings)
        {
            this.constructorUri = uri;
        }

        /// <summary>
        /// These values are read only when the main process starts, so any change must be made
        /// before then.
        /// </summary>
        public int RequestTimeout = 120000; // millisecond
        public int RetryDelay = 1000; // millisecond
        public int RetryCount = 3; // count

        public AsyncWebRequest(RequestSettings settings)
        {
            this.settings = settings;
            SetMainProcess(StartMainProcess);
        }

        private void StartMainProcess(IAsyncRequest request)
        {
            lastUri = CreateUri();
            // A subclass that returns null or empty fails the request without making a network
            // call.
            if(string.IsNullOrEmpty(lastUri))
            {
                var ex = new InvalidOperationException("FATAL ERROR. Uri is empty or null");
                Fail(ex);
                return;
            }
            var webLoader = new WebLoader(RequestTimeout, RetryCount, RetryDelay);
            webLoader.DownloadDataCompleted += (sender, args) =>
             {
                 var loader = sender as WebLoader;
                 if (loader != null) loader.Dispose();

                 ProcessResponse(args);
             };
            webLoader.DownloadDataAsync(new System.Uri(lastUri));
           
        }

        protected virtual string CreateUri()
        {
            return constructorUri;
        }

        private void ProcessResponse(System.Net.DownloadDataCompletedEventArgs response)
        {
            if (response.Error != null )
            {
                Logs.Add(string.Format("Exception raised during server api request. Last uri: {0}", lastUri), response.Error, LoggerLevel.ERROR);
                var ex = QualifyResponseError(response.Error);
                Fail(ex);
                return;
            }

            TreeNode amf = null;
            try
            {
                // The stream reads the reply bytes without copying them into a writable buffer.
                // Any exception while parsing becomes a ParseError failure that carries the
                // original exception.
                using (var ms = new MemoryStream(response.Result, false))
                {
                    amf = Serialization.Deserialize<TreeNode>(new AmfParser(ms));
                }
            }
            catch (Exception ex)
            {
                var convEx = new ResponseException("Unable to parse response", ResponseException.ErrorType.ParseError,  null, ex);
                Fail(convEx);
                return;
            }

            // Cookies are updated before the error check, so a reply that carries an error can
            // still set or remove cookies.
            if(settings.updateCookie) settings.cookie.UpdateCookies(amf);

            var answer = new RequestAnswer<T>();

            string stringError = TreeNodeHelper.ExtractString(amf, "error");
            // An error with the label "maintenance" fails the request as TechWorks. Any other
            // error resolves normally with Error set, Data left at its default value and the
            // converter not called.
            if (!string.IsNullOrEmpty(stringError))
            {
                string errorLabel = TreeNodeHelper.ExtractString(amf, "label");
                if (!string.IsNullOrEmpty(errorLabel) && errorLabel == "maintenance")
                {
                    var convEx = new ResponseException("The game is currently under maintenance", ResponseException.ErrorType.TechWorks, stringError);
                    Fail(convEx);
                    return;
                }
                answer.Error = stringError;
            }
            else
            {
                answer.Data = settings.converter(amf);
            }
            // The parsed reply is attached in both the success case and the error case.
            answer.ResponseData = amf;
            Resolve(answer);
        }

        /// <summary>
        /// Maps transport failures to ResponseException types. An HTTP response with status 500 to
        /// 599 counts as maintenance, so 503 gives TechWorks while 404 gives UnknownError. Without
        /// an HTTP response, only a ConnectFailure whose inner socket error is ConnectionRefused
        /// counts as maintenance; other statuses, such as a timeout, give UnknownError with the
        /// status. Any exception that is not a WebException gives the generic unknown error.
        /// </summary>
        private ResponseException QualifyResponseError(Exception exception)
        {
            var webEx = exception as WebException;
            int? httpStatusCode = null;
            
            var httpResponse = webEx != null ? webEx.Response as HttpWebResponse : null;
            if (httpResponse != null)
            {
                httpStatusCode = (int) httpResponse.StatusCode;

                if (httpStatusCode > 499 && httpStatusCode < 600)
                    return new ResponseException("The game is currently under maintenance", ResponseException.ErrorType.TechWorks, null, exception);
                else
                    return new ResponseException(string.Format("Could not establish Internet connection with httpStatus {0}", httpStatusCode), ResponseException.ErrorType.UnknownError, null, exception);
            }

            if (webEx != null)
            {
                bool isConnectFailure = webEx.Status == WebExceptionStatus.ConnectFailure;
                var socketEx = webEx.InnerException as SocketException;
                bool isConnectionRefused = socketEx != null && socketEx.SocketErrorCode == SocketError.ConnectionRefused;

                if (isConnectFailure && isConnectionRefused)
                    return new ResponseException("The game is currently under maintenance", ResponseException.ErrorType.TechWorks, null, exception);
                else
                    return new ResponseException(string.Format("Could not establish Internet connection with status {0}", webEx.Status), ResponseException.ErrorType.UnknownError, null, exception);
            }

            return new ResponseException("Could not establish Internet connection with unknown error", ResponseException.ErrorType.UnknownError, null, exception);
        }
    }
}
