/*
 * Factory for server requests that share one AuthSettings and one Cookies store. The overload that
 * takes a command name builds an AsyncCmdWebRequest whose URL comes from the settings and the
 * given data. The overload that takes a ready URI sends that URI unchanged. CloseConnection does
 * not touch these web requests; it disconnects the StreamLuasrv instance obtained from Get.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.NetModule.StreamLuasrv;
using GARDETOR.Authentication.Settings;

namespace GARDETOR.Authentication.Web
{
    public class RequestSender
    {
        private readonly AuthSettings authSettings;
        private readonly Cookies cookies;

        public RequestSender(AuthSettings authSettings, Cookies cookies)
        {
            this.cookies = cookies;
            this.authSettings = authSettings;
        }

        public void CloseConnection()
        {
            StreamLuasrv.Get.Disconnect();
        }

        /// <summary>
        /// addCookies controls whether stored cookies are merged into requestData before sending,
        /// and updateCookie controls whether the reply may change the store.
        /// </summary>
        public AsyncCmdWebRequest<T> Request<T>(string cmd, Dictionary<string, string> requestData, bool addCookies, Func<TreeNode, T> converter, bool updateCookie)
        {
            var setting = new AsyncWebRequest<T>.RequestSettings()
            {
                data = authSettings,
                cookie = cookies,
                converter = converter,
                updateCookie = updateCookie
            };
            return new AsyncCmdWebRequest<T>(cmd, requestData, addCookies, setting);
        }

        public AsyncWebRequest<T> Request<T>(string uri, Func<TreeNode, T> converter, bool updateCookie)
        {
            var setting = new AsyncWebRequest<T>.RequestSettings()
            {
                data = authSettings,
                cookie = cookies,
                converter = converter,
                updateCookie = updateCookie
            };
            return new AsyncWebRequest<T>(uri, setting);
        }
    }
}
