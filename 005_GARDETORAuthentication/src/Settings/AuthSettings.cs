/*
 * Holds the configuration the authentication flow reads: web request parameters, socket connection
 * options and parameters for automatic user creation. AuthSettings builds one instance of each in
 * its constructor and exposes them through private setters, so callers fill in fields on those
 * objects rather than replacing them.
 */
using System;
using GARDETOR.Authentication.Settings;
using System.Collections.Generic;

namespace GARDETOR.Authentication.Settings
{
    public class AuthSettings
    {
        public RequestMainData WebRequestData { get; private set; }
        public SocketConnectionSettings SocketRequestData { get; private set; }
        public AutoCreateUserParameters CreateUserParams { get; private set; }

        public AuthSettings()
        {
            CreateUserParams = new AutoCreateUserParameters();
            WebRequestData = new RequestMainData();
            SocketRequestData = new SocketConnectionSettings();
        }
    }

    public class AutoCreateUserParameters
    {
        public bool IsGuest;
        public string Nickname;
        public bool IsTest;
    }

    
    public class RequestMainData
    {
        public string ApiUrl;
        public string Resolution;
        public string Language;
        public string Platform;

        public NotNullString RefData;
        public NotNullString ClientData;
        public NotNullString DeviceID;

        public RequestMainData()
        {
            RefData = new NotNullString();
            ClientData = new NotNullString();
            DeviceID = new NotNullString();
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first, so there are at most two
        /// entries, and an empty list means the required fields are set. The second message marks
        /// each missing field with True; for example, only Language empty gives Resolution = False,
        /// Language = True, Platform = False.
        /// </summary>
        public IList<Exception> FindErrors()
        {
            var exceptions = new List<Exception>();

            if(string.IsNullOrEmpty(ApiUrl))
            { 
                var e = new InvalidOperationException("ApiUri cannot be null. Providing it is mandatory.");
                exceptions.Add(e);
            }

            if(string.IsNullOrEmpty(Resolution) || 
                string.IsNullOrEmpty(Language) ||
                string.IsNullOrEmpty(Platform))
            {
                var e = new InvalidOperationException("Resolution, Language and Platform are mandatory parameters. "
                    + $"None of those can be omitted. Resolution = {string.IsNullOrEmpty(Resolution)}, Language = {string.IsNullOrEmpty(Language)}, Platform = {string.IsNullOrEmpty(Platform)}");
                exceptions.Add(e);
            }

            return exceptions;  
        }
    }

    public class SocketConnectionSettings
    {
        /// <summary>
        /// Defaults to a single attempt; the other two fields start at zero and null.
        /// </summary>
        public int ConnectionAttempts = 1;
        public int TimeBetweenAttempts;
        public Dictionary<string, object> AdditionalKeys;
    }
}
