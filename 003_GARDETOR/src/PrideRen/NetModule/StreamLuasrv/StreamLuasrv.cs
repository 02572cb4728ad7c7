/*
 * Keeps one current TCP link to the game server and ties each background callback to the TcpClient
 * it was started for, so callbacks of a replaced or closed client find _client changed and stop.
 * Connect connects asynchronously, starts the reader thread and sends enter; OnEntered marks the
 * link up and starts the ping timer. Send frames a request and parks its callback in _pending.
 * Read decodes frames, and Receive routes each one to its callback or, as a push, to Publish.
 * Every failure ends in Close, which clears the link state once and fails all waiting callbacks
 * with null.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using PrideRen.Commands;
using PrideRen.EventModel;
using PrideRen.Net;
using PrideRen.NetModule.StreamSocket;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.Threading;

namespace PrideRen.NetModule.StreamLuasrv
{
    /// <summary>
    /// The game server connection. A message is a 4-byte big-endian length and one AMF3 value. Each
    /// request gets a seq that its answer repeats; a message with no pending seq is a push. Answers,
    /// pushes and the connection events reach the main thread through Dispatcher.Current.
    /// </summary>
    public class StreamLuasrv
    {
        private static readonly StreamLuasrv _instance = new StreamLuasrv();

        /// <summary>
        /// Milliseconds between pings; a ping still unanswered when the next is due breaks the link.
        /// </summary>
        public int PingInterval = 10000;

        /// <summary>
        /// Guards _client, _stream, _pending, _seq, _awaitingPing, _pingTimer and the writes to
        /// IsConnected. No callback runs while it is held, so a callback may call Send or Close.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Answer callbacks keyed by seq. An entry leaves either when its answer arrives or when
        /// Close fails it with null, so each callback runs at most once.
        /// </summary>
        private readonly Dictionary<int, Action<TreeNode>> _pending = new Dictionary<int, Action<TreeNode>>();
        private TcpClient _client;
        private Stream _stream;
        private Timer _pingTimer;
        private bool _awaitingPing;
        /// <summary>
        /// Incremented on every send, with or without a link, and never reset, so a new connection
        /// keeps counting from the old one.
        /// </summary>
        private int _seq;

        public static StreamLuasrv Get
        {
            get { return _instance; }
        }

        /// <summary>
        /// True only between a successful enter answer and the next Close.
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Drops any earlier connection, connects and sends the enter command; ends with
        /// StreamLuasrvConnected or StreamLuasrvError.
        /// </summary>
        public void Connect(string env, string cid, string key, string lang, string platform, ConnectionInfo connection)
        {
            // Closing the earlier client fails its pending answers with null but publishes no
            // StreamLuasrvError; only Break does that.
            Disconnect();
            var client = new TcpClient();
            lock (_lock)
            {
                // The new client becomes current before the connect starts, so a Disconnect or
                // another Connect made meanwhile cancels it.
                _client = client;
            }
            var enter = new EnterStreamCommand { env = env, cid = cid, key = key, lang = lang, platform = platform };
            client.ConnectAsync(connection.Host, connection.Port).ContinueWith(task =>
            {
                if (task.Exception != null)
                {
                    Break(client, task.Exception.GetBaseException());
                    return;
                }
                lock (_lock)
                {
                    // A Disconnect or a newer Connect ran during the connect and already closed
                    // this client, so nothing more is done.
                    if (_client != client)
                    {
                        return;
                    }
                    _stream = client.GetStream();
                }
                // The reader must be running before enter is sent, or the enter answer could not
                // be read.
                new Thread(() => Read(client)) { IsBackground = true, Name = "StreamLuasrv" }.Start();
                // The private Send is used, so OnEntered runs on the reader thread, or with null
                // on whichever thread closes the link.
                Send(enter, answer => OnEntered(client, answer));
            });
        }

        public void Disconnect()
        {
            TcpClient client;
            lock (_lock)
            {
                client = _client;
            }
            Close(client);
        }

        /// <summary>
        /// Sends a StreamCommand or a TreeNode map with the next seq. onSuccess gets the answer;
        /// onFail gets its "error", or "Disconnected" when there is no link or it breaks first.
        /// </summary>
        public void Send(object command, Action<TreeNode> onSuccess, Action<string> onFail)
        {
            // Runs the callbacks through Dispatcher.Current. An answer whose "error" is null or
            // empty goes to onSuccess; a null answer means there is no link.
            Send(command, answer => Dispatcher.Current.PostTask(() =>
            {
                string error = answer == null ? "Disconnected" : answer.ExtractString("error");
                if (string.IsNullOrEmpty(error))
                {
                    onSuccess?.Invoke(answer);
                }
                else
                {
                    onFail?.Invoke(error);
                }
            }));
        }

        private void Send(object command, Action<TreeNode> onAnswer)
        {
            TcpClient client;
            Stream stream;
            int seq;
            lock (_lock)
            {
                client = _client;
                stream = _stream;
                // The seq is taken and the callback registered in one locked step, so an answer
                // read before Write returns still finds its callback.
                seq = ++_seq;
                if (stream != null)
                {
                    _pending[seq] = onAnswer;
                }
            }
            if (stream == null)
            {
                // With no link, no frame is sent and the callback fails at once; the seq is still
                // used up.
                onAnswer(null);
                return;
            }
            var streamCommand = command as StreamCommand;
            if (streamCommand != null)
            {
                streamCommand.seq = seq;
            }
            else
            {
                ((TreeNode)command).DictionaryValue["seq"] = new TreeNode(seq);
            }
            // Reserves four bytes, serializes after them, then writes the body length into them.
            // For a 20-byte AMF body the array is 24 bytes and begins 00 00 00 14.
            var message = new MemoryStream();
            message.SetLength(4);
            message.Position = 4;
            Serialization.Serialize(new AmfComposer(message), command);
            byte[] bytes = message.ToArray();
            BinaryPrimitives.WriteInt32BigEndian(bytes, bytes.Length - 4);
            try
            {
                // The lock keeps frames from concurrent senders, such as the ping timer thread,
                // from interleaving on the wire.
                lock (stream)
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            catch (Exception e)
            {
                // Break's Close then fails this send's already registered callback along with the
                // others.
                Break(client, e);
            }
        }

        private void Read(TcpClient client)
        {
            try
            {
                Stream stream = client.GetStream();
                var header = new byte[4];
                while (true)
                {
                    // ReadExactly blocks until the whole header, then the whole body, has arrived,
                    // and throws at end of stream, which ends the loop through Break.
                    stream.ReadExactly(header);
                    var body = new byte[BinaryPrimitives.ReadInt32BigEndian(header)];
                    stream.ReadExactly(body);
                    Receive(Serialization.Deserialize<TreeNode>(new AmfParser(new MemoryStream(body))));
                }
            }
            catch (Exception e)
            {
                Break(client, e);
            }
        }

        private void Receive(TreeNode message)
        {
            Action<TreeNode> onAnswer;
            // Any seq not in _pending, including one already answered or failed, makes the message
            // a push.
            int seq = message.ExtractInt("seq");
            lock (_lock)
            {
                if (_pending.TryGetValue(seq, out onAnswer))
                {
                    _pending.Remove(seq);
                }
            }
            if (onAnswer != null)
            {
                // Answers run here on the reader thread; the public Send posts them on to the
                // dispatcher itself.
                onAnswer(message);
            }
            else
            {
                Dispatcher.Current.PostTask(() => Publish(message));
            }
        }

        /// <summary>
        /// Publishes a push, and runs the LuasrvCmd named for its cmd ("instantRoll" runs
        /// InstantRollCmd) where there is one.
        /// </summary>
        private static void Publish(TreeNode message)
        {
            GlobalEvents.GetEvent<StreamLuasrvMessage>().Publish(message);
            string cmd = message.ExtractString("cmd");
            // The type name is built from cmd by upper-casing its first letter and adding "Cmd",
            // then looked up by that exact name in this assembly.
            Type type = string.IsNullOrEmpty(cmd) ? null : typeof(StreamLuasrv).Assembly.GetType(char.ToUpperInvariant(cmd[0]) + cmd.Substring(1) + "Cmd");
            // Types that are not LuasrvCmd are ignored. A match needs a constructor that takes a
            // LuasrvModel.
            if (type != null && typeof(LuasrvCmd).IsAssignableFrom(type))
            {
                ((LuasrvCmd)Activator.CreateInstance(type, PrideRen.LuasrvMod.LuasrvModel.Create(message))).Execute();
            }
        }

        private void OnEntered(TcpClient client, TreeNode answer)
        {
            // A null answer means Close already ran before enter was answered, so nothing more is
            // done here.
            string error = answer == null ? null : answer.ExtractString("error");
            if (!string.IsNullOrEmpty(error))
            {
                Break(client, new IOException("Enter refused: " + error));
                return;
            }
            lock (_lock)
            {
                if (answer == null || _client != client)
                {
                    return;
                }
                IsConnected = true;
                // The first ping comes one PingInterval after entering; changing PingInterval
                // later does not affect a running timer.
                _pingTimer = new Timer(Ping, client, PingInterval, PingInterval);
            }
            Dispatcher.Current.PostTask(() => GlobalEvents.GetEvent<StreamLuasrvConnected>().Publish());
        }

        private void Ping(object state)
        {
            var client = (TcpClient)state;
            bool unanswered;
            lock (_lock)
            {
                if (_client != client)
                {
                    return;
                }
                // With the default of 10000 ms, a ping sent at 10 s and still unanswered at 20 s
                // breaks the link.
                unanswered = _awaitingPing;
                _awaitingPing = true;
            }
            if (unanswered)
            {
                Break(client, new TimeoutException("No answer on ping"));
                return;
            }
            // Any answer clears the flag, including the null one that Close gives.
            Send(new PingStreamCommand(), answer =>
            {
                lock (_lock)
                {
                    _awaitingPing = false;
                }
            });
        }

        private void Break(TcpClient client, Exception error)
        {
            if (Close(client))
            {
                // Only the call that actually closed the current client logs and publishes, so a
                // failing read and a failing write on one client report once.
                Logs.Add("StreamLuasrv: connection lost", error, LoggerLevel.ERROR);
                Dispatcher.Current.PostTask(() => GlobalEvents.GetEvent<StreamLuasrvError>().Publish(error));
            }
        }

        /// <summary>
        /// Closes the client if it is still the current one and fails what waits for an answer.
        /// </summary>
        private bool Close(TcpClient client)
        {
            List<Action<TreeNode>> pending;
            lock (_lock)
            {
                if (client == null || _client != client)
                {
                    return false;
                }
                _client = null;
                _stream = null;
                IsConnected = false;
                _awaitingPing = false;
                // Disposing stops further ticks; a tick already running finds _client changed and
                // returns.
                _pingTimer?.Dispose();
                _pingTimer = null;
                pending = new List<Action<TreeNode>>(_pending.Values);
                _pending.Clear();
            }
            // Closing makes the blocked read throw, so the reader ends through Break, which finds
            // this client no longer current.
            client.Close();
            foreach (Action<TreeNode> onAnswer in pending)
            {
                onAnswer(null);
            }
            return true;
        }
    }
}
