// Stand-in game server: the stream protocol of the client's StreamLuasrv (a 4-byte big-endian length,
// then one AMF3 map). Each command is answered with its seq; the user's data follows enter.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace StandInServers
{
    public class GameServer : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly ServerState _state;
        private readonly List<Client> _clients = new List<Client>();
        private readonly Dictionary<string, Func<Client, TreeNode, TreeNode>> _commands;

        private class Client
        {
            public TcpClient Tcp;
            public User User;

            public void Write(TreeNode message)
            {
                byte[] body = ServerState.Write(message);
                var frame = new byte[body.Length + 4];
                BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
                body.CopyTo(frame, 4);
                lock (this)
                {
                    Tcp.GetStream().Write(frame, 0, frame.Length);
                }
            }
        }

        public GameServer(ServerState state, int port)
        {
            _state = state;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _commands = new Dictionary<string, Func<Client, TreeNode, TreeNode>>
            {
                { "ping", (client, command) => ServerState.Map() },
                { "storeCustomData", StoreCustomData },
                { "selectCountry", SelectCountry },
                { "finishTask", FinishTask },
                { "sendChatMessage", SendChatMessage },
                { "mute", Mute },
                { "getUserPubData", GetUser },
                { "getUserMiniData", GetUser },
            };
        }

        public string Address { get; private set; }

        public void Start()
        {
            _listener.Start();
            Address = "127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port;
            _state.GameAddress = Address;
            new Thread(Accept) { IsBackground = true, Name = "GameServer" }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
            lock (_clients)
            {
                _clients.ForEach(c => c.Tcp.Close());
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient tcp;
                try
                {
                    tcp = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                var client = new Client { Tcp = tcp };
                lock (_clients)
                {
                    _clients.Add(client);
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(Client client)
        {
            try
            {
                Stream stream = client.Tcp.GetStream();
                var header = new byte[4];
                while (true)
                {
                    stream.ReadExactly(header);
                    var body = new byte[BinaryPrimitives.ReadInt32BigEndian(header)];
                    stream.ReadExactly(body);
                    TreeNode command = ServerState.Read(body);
                    string cmd = command.ExtractString("cmd");
                    TreeNode answer;
                    lock (_state.Sync)
                    {
                        answer = Handle(client, cmd, command);
                    }
                    Console.WriteLine("game: " + cmd + " -> " + (answer.ExtractString("error") ?? "ok"));
                    answer.DictionaryValue["cmd"] = new TreeNode(cmd);
                    answer.DictionaryValue["seq"] = new TreeNode(command.ExtractInt("seq"));
                    client.Write(answer);
                    if (cmd == "enter" && client.User != null)
                    {
                        lock (_state.Sync)
                        {
                            var data = new Dictionary<string, TreeNode>(client.User.Data.DictionaryValue)
                            {
                                ["chatHistory"] = new TreeNode(_state.Chat.ToList()),
                                ["muted"] = MuteState(client.User),
                            };
                            client.Write(ServerState.Map(("cmd", "userData"), ("data", new TreeNode(data))));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            lock (_clients)
            {
                _clients.Remove(client);
            }
            client.Tcp.Close();
        }

        /// <summary>
        /// Enter opens the session that sign-in made; other commands need one, and those without a
        /// rule of their own are acknowledged.
        /// </summary>
        private TreeNode Handle(Client client, string cmd, TreeNode command)
        {
            Func<Client, TreeNode, TreeNode> handler;
            if (cmd == "enter")
            {
                Session session;
                if (!_state.Sessions.TryGetValue(command.ExtractString("cid") ?? string.Empty, out session)
                    || session.Key != command.ExtractString("key") || command.ExtractString("env") != _state.Env.ToString())
                {
                    return Error("Unknown session");
                }
                client.User = session.User;
                return ServerState.Map(("status", true), ("userId", client.User.Id));
            }
            if (client.User == null && cmd != "ping")
            {
                return Error("Not entered");
            }
            return _commands.TryGetValue(cmd ?? string.Empty, out handler) ? handler(client, command) : ServerState.Map(("status", true));
        }

        private static TreeNode Error(string text)
        {
            return ServerState.Map(("error", text));
        }

        private TreeNode StoreCustomData(Client client, TreeNode command)
        {
            client.User.Profile["customData"].DictionaryValue[command.ExtractString("key")] = command.ExtractNodeSafe("val");
            return ServerState.Map(("status", true));
        }

        private TreeNode SelectCountry(Client client, TreeNode command)
        {
            client.User.Profile["country"] = command.ExtractNodeSafe("selectedCountry");
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// The client names the task by its template id.
        /// </summary>
        private TreeNode FinishTask(Client client, TreeNode command)
        {
            TreeNode task = client.User.Data.ExtractNodeSafe("userTasks").DictionaryValue?.Values
                .FirstOrDefault(t => t.ExtractNodeSafe("tpl").ExtractInt("id") == command.ExtractInt("taskId"));
            if (task == null || task.ExtractDouble("finished") > 0)
            {
                return Error(task == null ? "Unknown task" : "Task is finished");
            }
            task.DictionaryValue["finished"] = new TreeNode((double)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            return ServerState.Map(("userTask", task));
        }

        /// <summary>
        /// Everyone entered gets the message as a push; the latest chatSettings.universalKeepMessages
        /// are kept for the history sent after enter. A muted user is refused.
        /// </summary>
        private TreeNode SendChatMessage(Client client, TreeNode command)
        {
            string text = command.ExtractString("text");
            if (string.IsNullOrWhiteSpace(text))
            {
                return Error("Empty message");
            }
            if (client.User.MutedUntil > Now())
            {
                return Error("Muted");
            }
            TreeNode message = ServerState.Map(("cmd", "chatMessage"), ("channel", command.ExtractInt("channel")), ("text", text),
                ("userId", client.User.Id), ("nick", client.User.Nick), ("time", Now()));
            _state.Chat.Add(message);
            int keep = _state.Content.ExtractNodeSafe("chatSettings").DictionaryValue?.Values.First().ExtractInt("universalKeepMessages") ?? 0;
            _state.Chat.RemoveRange(0, Math.Max(0, _state.Chat.Count - keep));
            Clients(c => c.User != null).ForEach(c => c.Write(message));
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// A chat moderator mutes a user by nick for duration seconds; the user's clients are told.
        /// </summary>
        private TreeNode Mute(Client client, TreeNode command)
        {
            if (!client.User.Profile.GetValueOrDefault("flags").ExtractBool("chatModerator"))
            {
                return Error("Not a moderator");
            }
            User user = _state.Users.Find(u => u.Nick == command.ExtractString("nick"));
            if (user == null)
            {
                return Error("Unknown user");
            }
            user.MutedUntil = Now() + command.ExtractInt("duration");
            user.MuteReason = command.ExtractString("reason");
            Clients(c => c.User == user).ForEach(c => c.Write(MuteState(user)));
            return ServerState.Map(("status", true));
        }

        private static TreeNode MuteState(User user)
        {
            return ServerState.Map(("cmd", "muted"), ("expireTime", user.MutedUntil), ("reason", user.MuteReason));
        }

        private static double Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0;
        }

        private List<Client> Clients(Func<Client, bool> which)
        {
            lock (_clients)
            {
                return _clients.Where(which).ToList();
            }
        }

        private TreeNode GetUser(Client client, TreeNode command)
        {
            User user = _state.Users.Find(u => u.Id == command.ExtractInt("userId"));
            return user == null ? Error("Unknown user") : ServerState.Map(("user", user.Data.DictionaryValue["user"]));
        }
    }
}
