/*
 * Connects StreamLuasrv using Env, Cid, Key and the connection info from an EnterInfo, plus
 * language and platform from the settings. The request completes when the global connected or
 * error event arrives. Handlers are subscribed before Connect, so an event raised during that call
 * is still caught. The first event to arrive unsubscribes both handlers before the request
 * resolves or fails.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Settings;
using PrideRen.EventModel;
using PrideRen.NetModule.StreamLuasrv;
using System;

namespace GARDETOR.Authentication.Web
{
    public class SocketConnectRequest : AsyncRequest
    {
        private AuthSettings _data;
        private EnterInfo _enterInfo;

        public SocketConnectRequest(AuthSettings data, EnterInfo enterInfo)
        {
            _data = data;
            _enterInfo = enterInfo;
            SetMainProcess(StartMainProcess);
        }

        void StartMainProcess(IAsyncRequest request)
        {
            AddHandlers();
            StreamLuasrv.Get.Connect(_enterInfo.Env, _enterInfo.Cid, _enterInfo.Key, _data.WebRequestData.Language, _data.WebRequestData.Platform, _enterInfo.GetSocketConnectionInfo());
        }

        void AddHandlers()
        {
            GlobalEvents.GetEvent<StreamLuasrvConnected>().Subscribe(OnConnected);
            GlobalEvents.GetEvent<StreamLuasrvError>().Subscribe(OnConnectFailed);
        }

        void RemoveHandlers()
        {
            GlobalEvents.GetEvent<StreamLuasrvConnected>().Unsubscribe(OnConnected);
            GlobalEvents.GetEvent<StreamLuasrvError>().Unsubscribe(OnConnectFailed);
        }

        /// <summary>
        /// The handlers listen to global events, so any connected event raised while they are
        /// subscribed resolves this request, whichever connection it came from.
        /// </summary>
        void OnConnected()
        {
            RemoveHandlers();
            Resolve();
        }

        void OnConnectFailed(Exception e)
        {
            RemoveHandlers();
            Fail(e);
        }
    }
}
