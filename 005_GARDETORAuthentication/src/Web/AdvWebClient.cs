/*
 * A WebClient whose requests get an optional timeout and whose last request can be closed on
 * demand. GetWebRequest records each request it creates, and ExplicitlyClose later fetches and
 * closes that request's response. Constructing any instance replaces the process-wide certificate
 * validation callback in ServicePointManager.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace GARDETOR.Authentication.Web
{
    public class AdvWebClient : WebClient
    {
        private WebRequest _request;

        /*Property exposing connectiontimeout , Timeoutin milliseconds*/
        public int Timeout { get; set; }


        public AdvWebClient()
        {
            // ServicePointManager's callback is static, so this affects every HTTPS request in the
            // process, not only the requests of this client.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CustomCertificateHandler);
        }

        /// <summary>
        /// A name mismatch or a missing certificate is rejected outright. For other policy errors,
        /// each chain status other than RevocationStatusUnknown triggers a rebuild of the chain,
        /// with online revocation checking over the whole chain and a one-minute URL timeout, and
        /// the first failed rebuild rejects. If there are no policy errors, or every status is
        /// RevocationStatusUnknown, the certificate is accepted.
        /// </summary>
        private bool CustomCertificateHandler(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool certificateOk = true;

            if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != 0)
            {
                return false;
            }

            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                for (int i = 0; i < chain.ChainStatus.Length; i++)
                {
                    if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                    {
                        chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                        chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                        chain.ChainPolicy.UrlRetrievalTimeout = new System.TimeSpan(0, 1, 0);
                        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.NoFlag;
                        bool chainIsValid = chain.Build((X509Certificate2)certificate);
                        if (!chainIsValid)
                        {
                            certificateOk = false;
                            break;
                        }
                    }
                }
            }
            return certificateOk;
        }

        /// <summary>
        /// Any exception from fetching or closing the response is swallowed, and the stored request
        /// is cleared in every case.
        /// </summary>
        public void ExplicitlyClose()
        {
            try
            {
                GetWebResponse (_request).Close ();
            }
            catch
            {
            }
            finally
            {
                _request = null;
            }
        }

        protected override WebRequest GetWebRequest(System.Uri address)
        {
            _request = base.GetWebRequest(address);
            // A Timeout of zero or less keeps the request's own default.
            if (Timeout > 0)
            {
                _request.Timeout = Timeout;
            }
            return _request;
        }
    }
}
