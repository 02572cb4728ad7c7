/*
 * Sends one named server command as a GET request. CreateUri first merges the stored cookies into
 * the command's data when asked. It then builds the URL from the API address, the prefixed command
 * name and a query made of a fixed output format, the command data and client parameters. The URL
 * is logged with password and token values masked. Response handling and cookie updates come from
 * AsyncWebRequest.
 */
using System.Collections.Generic;
using System.Linq;
using GARDETOR.Authentication.Settings;
using System.Text;

namespace GARDETOR.Authentication.Web
{
    public class AsyncCmdWebRequest<T> : AsyncWebRequest<T>
    {
        /// <summary>
        /// Keys whose values are replaced by asterisks in the logs; the values sent to the server
        /// are unchanged.
        /// </summary>
        private static readonly List<string> FieldsToHide = new List<string>()
        {
            "password",
            "token"
        };

        Dictionary<string, string> requestData;
        readonly string cmd;
        readonly bool addCookies;

        public AsyncCmdWebRequest(string cmd, Dictionary<string, string> requestData, bool addCookies, RequestSettings settings)
            : base(settings)
        {
            this.requestData = requestData;
            this.cmd = cmd;
            this.addCookies = addCookies;
        }

        protected override string CreateUri()
        {
            // Cookies are written into the caller's own dictionary, so they remain in it after the
            // request.
            if (addCookies) settings.cookie.AddCookiesToData(ref requestData);

            StringBuilder sb = new StringBuilder();
            foreach (var d in requestData)
            {
                sb.AppendLine(string.Format("\"{0}\" = {1}", d.Key, FieldsToHide.Contains(d.Key) ? HideString(d.Value) : d.Value));
            }
            Logs.Add("Request " + cmd + ". Add cookie: " + addCookies +" with data:", sb.ToString());

            var uri = CreateUri(cmd, requestData);
            LogRequest(cmd, uri, requestData);
            return uri;
        }

        string CreateUri(string cmd, Dictionary<string, string> requestData)
        {
            var requestInfo = settings.data.WebRequestData;
            var web    = new Dictionary<string, string> { { "output", "amf" } };
            var params_ = new Dictionary<string, string> { { "resolution", requestInfo.Resolution },
                                                           { "lang", requestInfo.Language },
                                                           { "returnCookies", "1" }
            };
            // An empty value in any of the three sets throws before a URL is built, for example an
            // empty language from the settings or an empty password in requestData.
            CheckParams(web, requestData, params_);
            // For cmd "login" and requestData {login: "a b"}, the result is ApiUrl +
            // "auth.login?output=amf&login=a%20b&resolution=...&lang=...&returnCookies=1". No
            // separator is inserted, so ApiUrl must already end where the command name begins.
            return requestInfo.ApiUrl + AuthCmdList.GetCmdName(cmd) + "?" +
                HttpUtils.BuildHttpQuery(web,
                                         requestData,
                                         params_);
        }

        void CheckParams(params Dictionary<string, string>[] dicts)
        {
            for (int i = 0; i < dicts.Length; i++)
            {
                foreach (var p in dicts[i])
                {
                    if (string.IsNullOrEmpty(p.Value)) throw new System.ArgumentNullException("parameter " + p.Key + " can't be empty");
                }
            }
        }

        void LogRequest(string cmd, string uri, Dictionary<string, string> requestData)
        {                        
            // Adds the built URL to requestData under "uri" and masks the password and token
            // values inside it. A dictionary that already has a "uri" key skips this. The step
            // runs after the URL is built, so "uri" is not part of this request's query.
            if(requestData != null && !requestData.ContainsKey("uri"))
            {
                requestData["uri"] = uri;
                HideFields(requestData, FieldsToHide);
            }
            

            StringBuilder sb = new StringBuilder();
            foreach (var d in requestData)
            {
                if (FieldsToHide.Contains(d.Key))
                {
                    sb.AppendLine(d.Key + " = " + HideString(d.Value));
                }
                else
                {
                    sb.AppendLine(d.Key + " = " + d.Value);
                }
            }

            Logs.Add(string.Format(">> PHP: {0} [REQUEST]", cmd), sb.ToString(), LoggerLevel.PHP_REQUEST);
        }
        /// <summary>
        /// Replaces "field=escapedValue" in the stored URI with the field name and one asterisk per
        /// character of the unescaped value; a field that is not in requestData is left alone.
        /// </summary>
        static void HideFields(Dictionary<string, string> requestData, List<string> fields)
        {            
            foreach (var item in fields)
            {
                if (requestData.ContainsKey(item))
                {
                    var oldValue = requestData[item];
                    // The uri holds the value escaped, as BuildHttpQuery writes it.
                    requestData["uri"] = requestData["uri"].Replace(item + "=" + System.Uri.EscapeDataString(oldValue), item + "=" + HideString(oldValue));
                }
            }                      
        }

        /// <summary>
        /// Null and empty both give an empty string, so a missing value and a blank one look the
        /// same in the logs.
        /// </summary>
        static string HideString(string password)
        {
            return string.IsNullOrEmpty(password) ? "" : new string('*', password.Length);
        }
    }
}
