/*
 * Manages the client's socket session with the game server. Connect reads connection settings from
 * a LuasrvModel and queues a socket-connect command with ProcessUpdate as its update handler. It
 * then queues a check that marks the session connected and subscribes to service error events.
 * Outgoing RPCs and sync messages are packed into AmfArray dictionaries keyed by the protocol
 * constants and sent through SendData, which may hold them until the scene loads. Incoming updates
 * are routed by their path to Transport.Dispatcher handlers, and Disconnect undoes the
 * subscriptions and closes the service.
 */
using System;
using System.Collections.Generic;
using PrideRen.Commands;
using PrideRen.Commands.Net;
using PrideRen.EventModel;
using PrideRen.LuasrvMod;
using PrideRen.Managers;
using PrideRen.Net;
using PrideRen.Threading;
using PrideRen.Unity.Logging;
using PrideRen.Utils;
using PrideRen.Utils.Collections;
using Interlace.Amf;
using UnityEngine;
using Logger = PrideRen.Unity.Logging.Logger;


namespace PrideRen.Transporting
{
    public class Connection {
        #region properties
        
        /// <summary>
        /// Server error texts that make OnErrorResponse schedule a server-side disconnect.
        /// </summary>
        private const string UNAUTHORIZED_REQUEST = "Unauthorized request";
        private const string UNHANDLED_REQUEST = "Unhandled request";
        
        //Command fields
        private const string PROTOCOL_KEY_CMD = "cmd";
        private const string PROTOCOL_KEY_EVT = "evt";
        private const string PROTOCOL_KEY_METHOD_NAME = "methodName";
        private const string PROTOCOL_KEY_OBJECT_ID = "objectId";
        private const string PROTOCOL_KEY_OWNER_ID = "ownerId";
        private const string PROTOCOL_KEY_TARGET = "target";
        private const string PROTOCOL_KEY_DATA = "data";
        private const string PROTOCOL_KEY_MEMBER_ID = "memberId";
        private const string PROTOCOL_KEY_PROPERTIES = "properties";
        
        //ServerEvents fields
        private const string PROTOCOL_KEY_OBJECTS = "objects";
        private const string PROTOCOL_KEY_MEMBERS = "membersCL";
        private const string PROTOCOL_KEY_EVENTS = "events";
        private const string PROTOCOL_KEY_SCENE = "scene";
        
       
        /// <summary>
        /// Values of the "cmd" key that name the kind of message being sent.
        /// </summary>
        private const string PROTOCOL_CMD_ACTION = "tAction";
        private const string PROTOCOL_CMD_SYNC_OBJECTS = "tSyncObjects";
        private const string PROTOCOL_CMD_SYNC_PROPERTIES = "tSyncProperties";
        
        /// <summary>
        /// Set only by CheckConnection on success and cleared by Disconnect, so repeated Connect or
        /// Disconnect calls return early.
        /// </summary>
        private bool _connected;
        /// <summary>
        /// Invoked at the end of Disconnect, after the service is closed; it defaults to a no-op,
        /// so it needs no null check.
        /// </summary>
        public Action OnDisconnected = () => {};

        public bool IsConnected { get { return _connected; }}

        /// <summary>
        /// Incremented by SendSync and decremented when an answer to a tSyncObjects request
        /// arrives.
        /// </summary>
        public int WaitSyncResposeCount { get; private set; }
        
        /// <summary>
        /// Used for sending and closing, and to filter error events by sender; it is not assigned
        /// in this class.
        /// </summary>
        public PrideRen.Net.Service service;
        /// <summary>
        /// Messages held back by SendData until FlushPostponedData runs; the list is recreated on
        /// each Connect.
        /// </summary>
        private List<AmfArray> _postponedData;
        
        #endregion
        
        #region public
        
        public virtual void Connect(LuasrvModel model) {
            if (_connected) return;

            Indexer args = new Indexer();
            args.parseAMF(model);
            

            // Only the keys from this list that are present in the model are copied into the enter
            // request.
            string[] platformValues = {"env", "cid", "ccid", "key", "lang" };

            var tcpValues = new Indexer();
            for(int i = 0;i < platformValues.Length;i++)
            {
                string name = platformValues[i];
                if(args.table.ContainsKey(name))
                {
                    tcpValues[name] = args[name];
                }
            }
            

            // The "tcp" entry is split on colons, so "host:9000" gives Host "host" and Port 9000.
            string[] tcp = args["tcp"].ToString().Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
            ConnectionInfo connection = new ConnectionInfo()
            {
                Host = tcp[0],
                Port = int.Parse(tcp[1])
            };
            // Marks the request as an enter command and tags it with the running platform's name.
            tcpValues.Add(PROTOCOL_KEY_CMD, "enter");
            tcpValues.Add("platform", PlatformUtility.GetPlatformName());
            var cmdConnect = new TConnectSocketCmd(tcpValues, connection, ProcessUpdate);
            CommandManager.Instance.Add(cmdConnect);

            // Queued after the connect command so that it reads that command's failed flags.
            CommandManager.Instance.Add(() => CheckConnection(cmdConnect));
            _postponedData = new List<AmfArray>();
            WaitSyncResposeCount = 0;
        }

        private void ServerDisconnect() 
        {
            // Acts only while still connected, so a delayed call that runs after a disconnect does
            // nothing.
            if (!Transport.Connection.IsConnected) return;
            GlobalEvents.GetEvent<ConnectionFailEvent>().Publish(ConnectionFailEvent.EConnectionFailType.ServerDisconnect);
            Transport.Disconnect();
        }

        private void OnErrorResponse(ServiceResponseErrorEventArgs args) {
            if (args.sender == service && args.error != null) {
                if (args.error == UNAUTHORIZED_REQUEST || args.error == UNHANDLED_REQUEST) {
                    // Runs after a one-second delay on the current dispatcher instead of inside
                    // the event handler.
                    Dispatcher.Current.PostTask(ServerDisconnect, TimeSpan.FromSeconds(1.0));
                }
            }
        }

        private void CheckConnection(TConnectSocketCmd cmdConnect) {
            var failed = cmdConnect.failed;
            // A null EnterCommand counts as not failed, so success then depends only on the socket
            // command.
            var enterFailed = cmdConnect.EnterCommand != null ? cmdConnect.EnterCommand.failed : false;


            var success = !failed && !enterFailed;
            if (success) {
                _connected = true;

                GlobalEvents.GetEvent<ServiceResponseErrorEvent>().Subscribe(OnErrorResponse);
                GlobalEvents.GetEvent<ServiceFatalErrorEvent>().Subscribe(OnServiceFatalError);
            }
            else {
                // An enter failure is reported as a data error, while a socket failure alone gives
                // the default reason.
                var reason = (enterFailed) ? TransportConnectFailedReason.ConnectionDataError : TransportConnectFailedReason.Default;

                Transport.ConnectionFailed(reason);
            }
        }

        private void OnServiceFatalError(ServiceFatalErrorEventArgs args) {
            if (args.sender == service) {
                Logger.AddRecord(string.Format("Transporting.Connection OnServiceFatalError with reason = {0}", args.reason));
                // Ping timeouts and socket errors map to ServiceError; any other fatal reason uses
                // the default.
                if (args.reason == ServiceFatalErrorReason.NO_ANSWER_ON_PING || args.reason == ServiceFatalErrorReason.SOCKET_ERROR)
                    OnConnectionBroken(ForceDisconnectReason.ServiceError);
                else
                    OnConnectionBroken();
            }
        }


        private void OnConnectionBroken(ForceDisconnectReason reason = ForceDisconnectReason.Default) {
            // The forced disconnect is queued on the command manager rather than run inside the
            // event callback.
            CommandManager.Instance.Add(() => {
                Transport.ForceDisconnect(reason);
            });
        }


        private void SendData(AmfArray data) {
            // Data is dropped in offline mode or when the socket is down. It goes out now if the
            // scene is loaded or postponing is off in config; otherwise it waits in the postponed
            // list.
            if (Transport.IsOfflineMode)
                return;

            if (!service.Connected) return;
            
            if (Transport.IsSceneLoaded || !Transport.Dispatcher.Config.PostponeCommandsTillSceneLoaded) {
                TSendDataCmd tSendCommand = new TSendDataCmd(data);
                // OnTSendAnswered unsubscribes itself, so each command's answer is handled at most
                // once.
                tSendCommand.OnAnswered += OnTSendAnswered;
                tSendCommand.Execute();
            }
            else
                _postponedData.Add(data);
        }


        /// <summary>
        /// Builds a tAction message. DestinationResolver also calls this with target 0 to build
        /// packets for local dispatch.
        /// </summary>
        internal AmfArray PackAction(string evt, string methodName, int objectID, int ownerID, AmfArray data, int target) {
            var array = new AmfArray();
            array[PROTOCOL_KEY_CMD] = PROTOCOL_CMD_ACTION;
            array[PROTOCOL_KEY_EVT] = evt;
            array[PROTOCOL_KEY_METHOD_NAME] = methodName;
            array[PROTOCOL_KEY_OBJECT_ID] = objectID;
            array[PROTOCOL_KEY_OWNER_ID] = ownerID;
            array[PROTOCOL_KEY_TARGET] = target;
            array[PROTOCOL_KEY_DATA] = data;

            return array;
        }


        #region sendRPC
        public void SendInternalRPC(string methodName, int objectID, int ownerID, AmfArray data, int target) {
            var packed = PackAction("internalRPC", methodName, objectID, ownerID, data, target);
            SendData(packed);
            
            // Offline, SendData sends nothing, so the packed message goes straight to the
            // dispatcher as if the server had echoed it back.
            if (Transport.IsOfflineMode)
                Transport.Dispatcher.OnInternalRPC(packed);
        }


        internal void SendExternalRPC(string methodName, int objectID, int ownerID, AmfArray data, int target) {
            var packed = PackAction("externalRPC", methodName, objectID, ownerID, data, target);
            SendData(packed);
            
            if (Transport.IsOfflineMode)
                Transport.Dispatcher.OnExternalRPC(packed);
            
        }

        #endregion
        public void Disconnect() {
            if (!_connected) return;

            _connected = false;
            // Incoming updates are stopped first, so nothing is routed after the session is marked
            // disconnected.
            service.processUpdateEvent.Unsubscribe(ProcessUpdate);

            GlobalEvents.GetEvent<ServiceResponseErrorEvent>().Unsubscribe(OnErrorResponse);
            GlobalEvents.GetEvent<ServiceFatalErrorEvent>().Unsubscribe(OnServiceFatalError);
            service.CloseConnection();
            OnDisconnected();
        }
        #region sendSynk

        public void SendSync(AmfArray data) {
            // Writes the cmd key into the caller's own array, so the passed object is changed.
            data[PROTOCOL_KEY_CMD] = PROTOCOL_CMD_SYNC_OBJECTS;
            WaitSyncResposeCount++;
            SendData(data);
        }

        public void SendPropertiesSync(AmfArray data, int memberId) {
            // Property syncs are wrapped in a new message with the member id and are not counted
            // in WaitSyncResposeCount.
            AmfArray d = new AmfArray();
            d[PROTOCOL_KEY_CMD] = PROTOCOL_CMD_SYNC_PROPERTIES;
            d[PROTOCOL_KEY_MEMBER_ID] = memberId;
            d[PROTOCOL_KEY_PROPERTIES] = data;            
            
            SendData(d);
        }
        

        
        #endregion
        public void FlushPostponedData() {
            // Items are taken from the front, so queued data goes out in the order it was added.
            while (_postponedData.Count > 0) {
                AmfArray data = _postponedData[0];
                _postponedData.RemoveAt(0);
                SendData(data);
            }
        }
        #endregion
        
        #region private
        
        protected virtual void ProcessUpdate(ServiceProcessUpdateEventArgs args) {
            AmfArray args1 = args.amfArray;
            object args2 = args.payload;
            
            // An empty path carries the initial state. Paths starting with "events" or "scene" go
            // to their handlers, and any other first element is ignored.
            if (args1.DenseElements.Count == 0) {
                Transport.Dispatcher.OnTransportInit(args2);
                return;
            }

            string firstElement = (string) args1.DenseElements[0];
            
            switch(firstElement)
            {
                case PROTOCOL_KEY_EVENTS:
                    ProcessEvents(args2);
                    break;
                case PROTOCOL_KEY_SCENE:
                    ProcessSceneElements(args1, args2);
                    break;
            }

        }

        
        protected virtual void ProcessEvents(object value)
        {
            AmfArray data = (AmfArray) value;
            
                // The payload's "evt" key selects the dispatcher method; unknown values are
                // ignored.
                switch ((string)data[PROTOCOL_KEY_EVT])
                {
                    case "internalRPC":
                        Transport.Dispatcher.OnInternalRPC(data);
                        break;

                    case "externalRPC":
                        Transport.Dispatcher.OnExternalRPC(data);
                        break;

                    case "serverRPC":
                        Transport.Dispatcher.OnServerRPC(data);
                        break;
                }
        }
        
        protected virtual void ProcessSceneElements(AmfArray path, object value)
        {
            // A path of just ["scene"] is a whole transport update. A second element of "objects"
            // or "membersCL" picks a fixed handler, and any other name goes to OnCustomUpdate.
            if (path.DenseElements.Count == 1) {
                Transport.Dispatcher.OnUpdateTransport((AmfArray)value);
                return;
            }
            string name = (string) path.DenseElements[1];
            switch (name)
            {
                case PROTOCOL_KEY_OBJECTS:
                    Transport.Dispatcher.OnSyncObjects((AmfArray) value);
                    break;
                case PROTOCOL_KEY_MEMBERS:
                    Transport.Dispatcher.OnActorUpdate(path, value);
                    break;
                default:
                    Transport.Dispatcher.OnCustomUpdate(name, path, (AmfArray) value);
                    break;
            }
        }

        private void OnTSendAnswered(NetCommand netCommand) {
            netCommand.OnAnswered -= OnTSendAnswered;
            // Only answers to tSyncObjects change the counter.
            if ((string)netCommand.RequestData[PROTOCOL_KEY_CMD] == PROTOCOL_CMD_SYNC_OBJECTS)
                WaitSyncResposeCount--;
        }

        #endregion
    }
}
