/*
 * Turns authentication actions into named server methods with string key/value parameters and
 * hands them to a RequestSender, which returns an async request whose answer is parsed by the
 * given Create function. Platform, client data, referral data and device id come from the shared
 * AuthSettings. Optional values are added only when non-empty, so no empty keys are sent for them.
 * The two booleans passed to Request differ between otherwise similar calls; for example,
 * loginBySocialId gets false, false in GetAccountWithoutSave but true, true in
 * LoginWithGuestAttach.
 */
using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication.Nodes;
using GARDETOR.Authentication.Settings;
using GARDETOR.Authentication.Info;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.Authentication.Web
{
    public class WebRequestsBuilder
    {
        private readonly AuthSettings data;
        private readonly RequestSender sender;

        public WebRequestsBuilder(AuthSettings data, RequestSender sender)
        {
            this.data = data;
            this.sender = sender;
        }

        /// <summary>
        /// Example: an empty nick, refData set, empty clientData and isTestUser true send platform,
        /// refData and flags[testPerformance]=1, with no nick or clientData key.
        /// </summary>
        public IAsyncRequest<RequestAnswer<EnterInfo>> CreateUser(bool isGuest, string nick, bool isTestUser)
        {
            var requestData = new Dictionary<string, string>();
            
            if(!string.IsNullOrEmpty(nick))
                requestData["nick"] = nick;

            requestData["platform"] = data.WebRequestData.Platform;

            var refData = data.WebRequestData.RefData.Get();
            var clientData = data.WebRequestData.ClientData.Get();
            if(!string.IsNullOrEmpty(refData))
                requestData["refData"] = refData;
            if(!string.IsNullOrEmpty(clientData))
                requestData["clientData"] = clientData;

            if(isTestUser)  
                requestData["flags[testPerformance]"] = "1";

            return sender.Request ("createUser", requestData, true, EnterInfo.Create, true);
        }

        public IAsyncRequest<RequestAnswer<AccountInfo>> CheckToken(string tokenString)
        {
            var requestData = new Dictionary<string, string>();
            requestData["token"] = tokenString;

            return sender.Request("checkCrossProjectToken", requestData, false, AccountInfo.Create, true);
        }

        public IAsyncRequest<RequestAnswer<EnterInfo>> Enter(EnterData enterData)
        {
            var requestData = new Dictionary<string, string>();

            // int.MinValue is the EnterData default and means no user id, so the key is omitted;
            // any other value, including 0 or a negative, is sent as its decimal text.
            if(enterData.UserId != int.MinValue)
                requestData["userId"] =   enterData.UserId.ToString();

            requestData["platform"] = data.WebRequestData.Platform;

            var clientData = data.WebRequestData.ClientData.Get();

            if(!string.IsNullOrEmpty(clientData))
                requestData["clientData"] = clientData;

            var deviceID = data.WebRequestData.DeviceID.Get();

            if(!string.IsNullOrEmpty(deviceID))
                requestData["deviceId"] = deviceID;

            return sender.Request("enter", requestData, true, EnterInfo.Create, true);
        }

        /// <summary>
        /// Each non-null value becomes its own parameter and its key is appended to a
        /// comma-separated fields list. For example, {email: a, nick: null, login: b} sends email,
        /// login and fields=email,login. An empty map sends fields as an empty string.
        /// </summary>
        public IAsyncRequest<RequestAnswer<FieldCheckInfo>> CheckFields(Dictionary<string, string> fieldsMap)
        {
            string fields = "";
            var requestData = new Dictionary<string, string>();
            foreach(var field in fieldsMap)
                fields = AddField(requestData, field.Key, fields, field.Value);

            requestData["fields"] = fields;


            return sender.Request ("fieldCheck", requestData, false, FieldCheckInfo.Create, false);
        }

        /// <summary>
        /// Sends getUsers with an empty parameter map.
        /// </summary>
        public IAsyncRequest<RequestAnswer<AccountInfo>> GetCurrentCookiesAccount()
        {
            var requestData = new Dictionary<string, string>();

            return sender.Request("getUsers", requestData, true, AccountInfo.Create, true);
        }

        #region Login
        /// <summary>
        /// Both login overloads take three arguments; whether the third is a string or a bool picks
        /// the social-id form or the email form.
        /// </summary>
        public IAsyncRequest<RequestAnswer<AccountInfo>> GetAccountWithoutSave(
            string appCode, string token, string nick)
        {
            var requestData = PrepareSocialIdAccountParameters(appCode, token, nick);
            return sender.Request("loginBySocialId", requestData, false, AccountInfo.Create,
            false);
        }

        public IAsyncRequest<RequestAnswer<AccountInfo>> GetAccountWithoutSave(
            string email, string password, bool rememberLogin)
        {
            var requestData = PrepareAccountParameters(email, password, rememberLogin);
            return sender.Request("login", requestData, false, AccountInfo.Create, false);
        }

        public IAsyncRequest<RequestAnswer<AccountInfo>> LoginWithGuestAttach(string appCode, string token, string nick)
        {
            var requestData = PrepareSocialIdAccountParameters(appCode, token, nick);
            return sender.Request ("loginBySocialId", requestData, true, AccountInfo.Create, true);
        }

        public IAsyncRequest<RequestAnswer<AccountInfo>> LoginWithGuestAttach
                                                        (string email, string password, bool rememberLogin)
        {
            var requestData = PrepareAccountParameters(email, password, rememberLogin);
            return sender.Request ("login", requestData, true, AccountInfo.Create, true);
        }
        #endregion


        #region CreateAccount
        /// <summary>
        /// Both account creation calls pass true then false, a pairing no other method in this
        /// class uses.
        /// </summary>
        public IAsyncRequest<RequestAnswer<AccountInfo>> CreateAccountWithoutSave(
            string appCode, string token, string nick)
        {
            var requestData = PrepareSocialIdAccountParameters(appCode, token, nick);

            return sender.Request ("createAccountBySocialId", requestData, true, AccountInfo.Create, false);
        }

        public IAsyncRequest<RequestAnswer<AccountInfo>> CreateAccountWithoutSave(
            string email, string password, bool rememberLogin)
        {
            var requestData = PrepareAccountParameters(email, password, rememberLogin);

            return sender.Request ("createAccount", requestData, true, 
                AccountInfo.Create, false);
        }
        #endregion

        /// <summary>
        /// Builds the socket request from the whole settings object instead of going through the
        /// sender.
        /// </summary>
        public IAsyncRequest SocketConnection(EnterInfo enterInfo)
        {
            return new SocketConnectRequest(data, enterInfo);
        }

        /// <summary>
        /// Sends only the platform and is typed as AsyncCmdWebRequest rather than IAsyncRequest.
        /// </summary>
        public AsyncCmdWebRequest<ConfigInfo> GetConfigInfo()
        {
            var requestData = new Dictionary<string, string>();
            requestData["platform"] = data.WebRequestData.Platform;

            return sender.Request("getConfig", requestData, false, ConfigInfo.Create, true);
        }

        /// <summary>
        /// Uses the Request overload that takes a path and no parameter map, so the shard settings
        /// location comes from the caller.
        /// </summary>
        public IAsyncRequest<RequestAnswer<ShardSettings>> GetShardSettings(string shardSettingsPath)
        {
            return sender.Request(shardSettingsPath, ShardSettings.Create, true);
        }

        public IAsyncRequest<RequestAnswer<TreeNode>> ResetPassword(string email)
        {
            var requestData = new Dictionary<string, string>();
            requestData["email"] = email;

            // The identity lambda returns the parsed TreeNode unchanged, so callers read the raw
            // answer tree.
            return sender.Request("getResetPasswordCode", requestData, false, (TreeNode amf) => amf, true);
        }

        public IAsyncRequest<RequestAnswer<TreeNode>> ConfirmResetPassword(string resetCode, string newPassword)
        {
            var requestData = new Dictionary<string, string>();
            requestData["newPassword"] = newPassword;
            requestData["resetCode"] = resetCode;

            return sender.Request("confirmResetPasswordCode", requestData, false, (TreeNode amf) => amf, true);
        }


        #region RequestPreparingFunction
        /// <summary>
        /// remember is sent as 1 or 0 via Convert.ToInt32; password and email are put in as given,
        /// even when null.
        /// </summary>
        private Dictionary<string, string> PrepareAccountParameters(string email, string password, bool rememberLogin)
        {
            var requestData = new Dictionary<string, string>
            {
                { "remember", Convert.ToInt32(rememberLogin).ToString() },
                { "password", password },
                { "email", email }
            };

            return requestData;
        }

        /// <summary>
        /// Token and appCode are always set, even when null; nick is added only when non-empty.
        /// </summary>
        private Dictionary<string, string> PrepareSocialIdAccountParameters(string appCode, string token, string nick)
        {
            var requestData = new Dictionary<string, string>();
            requestData["token"] = token;
            requestData["appCode"] = appCode;

            if(!string.IsNullOrEmpty(nick))
                requestData["nick"] = nick;

            return requestData;
        }

        /// <summary>
        /// Returns the updated list instead of changing it in place, since strings are immutable,
        /// and a null value leaves both the map and the list untouched. For example, fields "email"
        /// plus the name "login" gives "email,login".
        /// </summary>
        private string AddField(Dictionary<string, string> request, string fieldName, string fields, string fieldValue)
        {
            if(fieldValue != null)
            {
                request[fieldName] = fieldValue;
                if (string.IsNullOrEmpty(fields))
                    fields = fieldName;
                else
                    fields = fields + "," + fieldName;
            }
            return fields;
        }
        #endregion
    }

}
