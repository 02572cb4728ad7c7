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
    public partial class GameServer : IDisposable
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
                { "getRatingList", GetRatingList },
                { "storeCustomData", StoreCustomData },
                { "selectCountry", SelectCountry },
                { "finishTask", FinishTask },
                { "cancelTask", CancelTask },
                { "sendChatMessage", SendChatMessage },
                { "mute", Mute },
                { "getUserPubData", GetUser },
                { "getUserMiniData", GetUser },
                { "storeBuyItem", StoreBuyItem },
                { "replaceItem", ReplaceItem },
                { "skinItem", SkinItem },
                { "useIdItem", UseItem },
                { "roll", Roll },
                { "joinQueue", JoinQueue },
                { "payment", (client, command) => Error("Payment not verified") },
            };
            AddSocialCommands();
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
                                ["chatHistory"] = new TreeNode(_state.Chat.Where(m => Reads(client.User, m)).ToList()),
                                ["muted"] = MuteState(client.User),
                                ["userClan"] = ClanRecord(client.User),
                                ["userParty"] = PartyRecord(client.User),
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
        /// Enter opens the session that sign-in made; other commands need one, and a command with no
        /// handler is refused by name.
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
            return _commands.TryGetValue(cmd ?? string.Empty, out handler) ? handler(client, command) : Error("Unknown command " + cmd);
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
        /// The client names the task by its template id; the finished task is pushed as a change. A
        /// daily bonus task (by its type) then waits a day (cdTime) before it may be given again.
        /// </summary>
        private TreeNode FinishTask(Client client, TreeNode command)
        {
            var task = (client.User.Data.ExtractNodeSafe("userTasks").DictionaryValue ?? new Dictionary<string, TreeNode>())
                .FirstOrDefault(t => Template(t.Value) == command.ExtractInt("taskId"));
            if (task.Value == null || task.Value.ExtractDouble("finished") > 0)
            {
                return Error(task.Value == null ? "Unknown task" : "Task is finished");
            }
            task.Value.DictionaryValue["finished"] = new TreeNode((double)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            int typeId = _state.Content.ExtractNodeSafe("userTasks").ExtractNodeSafe(Template(task.Value).ToString()).ExtractInt("typeId");
            if (_state.Content.ExtractNodeSafe("taskTypes").ExtractNodeSafe(typeId.ToString()).ExtractBool("isDailyBonus"))
            {
                task.Value.DictionaryValue["cdTime"] = new TreeNode(Now() + 86400);
            }
            ChangeUserData(client.User, ServerState.Map(("userTasks", ServerState.Map((task.Key, task.Value)))));
            return ServerState.Map(("userTask", task.Value));
        }

        /// <summary>
        /// The client names the task by its template id; a task whose template is cancelable is
        /// marked canceled, and the change is pushed.
        /// </summary>
        private TreeNode CancelTask(Client client, TreeNode command)
        {
            var task = (client.User.Data.ExtractNodeSafe("userTasks").DictionaryValue ?? new Dictionary<string, TreeNode>())
                .FirstOrDefault(t => Template(t.Value) == command.ExtractInt("taskId"));
            if (task.Value == null || task.Value.ExtractDouble("finished") > 0 || task.Value.ExtractBool("canceled")
                || !_state.Content.ExtractNodeSafe("userTasks").ExtractNodeSafe(Template(task.Value).ToString()).ExtractBool("cancelable"))
            {
                return Error("Task cannot be cancelled");
            }
            task.Value.DictionaryValue["canceled"] = new TreeNode(true);
            ChangeUserData(client.User, ServerState.Map(("userTasks", ServerState.Map((task.Key, task.Value)))));
            return ServerState.Map(("status", true));
        }

        private TreeNode SendChatMessage(Client client, TreeNode command)
        {
            return SendChatMessage(client.User, command.ExtractInt("channel"), command.ExtractString("text"));
        }

        /// <summary>
        /// The user's message goes as a push to everyone entered, and one in the clan's channel to
        /// the members of the user's clan only; the latest chatSettings.universalKeepMessages are
        /// kept for the history sent after enter. A muted user is refused.
        /// </summary>
        public TreeNode SendChatMessage(User user, int channel, string text)
        {
            lock (_state.Sync)
            {
                if (string.IsNullOrWhiteSpace(text))
                {
                    return Error("Empty message");
                }
                if (user.MutedUntil > Now())
                {
                    return Error("Muted");
                }
                TreeNode clan = ClanOf(user);
                if (channel == ClanChannel() && clan == null)
                {
                    return Error("Not in a clan");
                }
                TreeNode message = ServerState.Map(("cmd", "chatMessage"), ("channel", channel), ("text", text),
                    ("userId", user.Id), ("nick", user.Nick), ("time", Now()));
                if (channel == ClanChannel())
                {
                    message.DictionaryValue["clanId"] = new TreeNode(clan.ExtractInt("id"));
                }
                _state.Chat.Add(message);
                int keep = _state.Content.ExtractNodeSafe("chatSettings").DictionaryValue?.Values.First().ExtractInt("universalKeepMessages") ?? 0;
                _state.Chat.RemoveRange(0, Math.Max(0, _state.Chat.Count - keep));
                Clients(c => c.User != null && Reads(c.User, message)).ForEach(c => c.Write(message));
                return ServerState.Map(("status", true));
            }
        }

        /// <summary>
        /// The clan's chat channel: the code of the content's chatChannels record 2, the client's
        /// ChatChannels.Types.Clan.
        /// </summary>
        private int ClanChannel()
        {
            return _state.Content.ExtractNodeSafe("chatChannels").ExtractNodeSafe("2").ExtractInt("code");
        }

        /// <summary>
        /// Whether the user gets the chat message: a clan's message goes to its members only.
        /// </summary>
        private bool Reads(User user, TreeNode message)
        {
            int clanId = message.ExtractInt("clanId");
            return clanId == 0 || ClanOf(user)?.ExtractInt("id") == clanId;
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

        /// <summary>
        /// Changes the user's data (in the shape of the user's data tree: fields of "user", and
        /// records by key in the collections, null to remove one) and pushes the change to the
        /// user's clients as "userDataChanged", with the whole user record if it changed.
        /// </summary>
        public void ChangeUserData(User user, TreeNode changes)
        {
            lock (_state.Sync)
            {
                foreach (var collection in changes.DictionaryValue.ToList())
                {
                    if (collection.Key == "user")
                    {
                        foreach (var field in collection.Value.DictionaryValue)
                        {
                            user.Profile[field.Key] = field.Value;
                        }
                        changes.DictionaryValue["user"] = user.Data.DictionaryValue["user"];
                        continue;
                    }
                    TreeNode records = user.Data.ExtractNode(collection.Key);
                    if (records == null || records.DictionaryValue == null)
                    {
                        user.Data.DictionaryValue[collection.Key] = records = ServerState.Map();
                    }
                    foreach (var record in collection.Value.DictionaryValue)
                    {
                        if (record.Value.IsEmptyOrDefault())
                        {
                            records.DictionaryValue.Remove(record.Key);
                        }
                        else
                        {
                            records.DictionaryValue[record.Key] = record.Value;
                        }
                    }
                }
                TreeNode message = ServerState.Map(("cmd", "userDataChanged"), ("data", changes));
                List<Client> clients;
                lock (_clients)
                {
                    clients = _clients.Where(c => c.User == user).ToList();
                }
                clients.ForEach(c => c.Write(message));
            }
        }

        /// <summary>
        /// The client names store items and counts; their costs (money item to amount, for one) are
        /// taken from the bag, where the bought items go.
        /// </summary>
        private TreeNode StoreBuyItem(Client client, TreeNode command)
        {
            var delta = new Dictionary<int, int>();
            foreach (var bought in command.ExtractNodeSafe("items").DictionaryValue ?? new Dictionary<string, TreeNode>())
            {
                TreeNode offer = _state.Content.ExtractNodeSafe("storeItems").ExtractNode(bought.Key);
                if (offer == null || bought.Value.IntValue < 1)
                {
                    return Error("Unknown store item");
                }
                foreach (var price in offer.ExtractNodeSafe("cost").DictionaryValue ?? new Dictionary<string, TreeNode>())
                {
                    delta[int.Parse(price.Key)] = delta.GetValueOrDefault(int.Parse(price.Key)) - price.Value.IntValue * bought.Value.IntValue;
                }
                delta[offer.ExtractInt("itemId")] = delta.GetValueOrDefault(offer.ExtractInt("itemId")) + bought.Value.IntValue;
            }
            if (delta.Any(d => d.Value < 0 && Items(client.User).Where(r => Template(r) == d.Key).Sum(r => Count(r, "bag")) < -d.Value))
            {
                return Error("Not enough money");
            }
            var changed = new Dictionary<string, TreeNode>();
            AddToBag(client.User, delta, changed);
            ChangeUserData(client.User, ServerState.Map(("userItems", new TreeNode(changed))));
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// Adds the counts (item id to count) to the user's bag, making the records missing.
        /// </summary>
        private static void AddToBag(User user, Dictionary<int, int> delta, Dictionary<string, TreeNode> changed)
        {
            foreach (var d in delta)
            {
                TreeNode record = Items(user).FirstOrDefault(r => Template(r) == d.Key);
                if (record == null)
                {
                    string id = (Items(user).Select(r => int.Parse(r.ExtractString("id"))).DefaultIfEmpty(0).Max() + 1).ToString();
                    record = ServerState.Map(("id", id), ("tpl", ServerState.Map(("id", d.Key))), ("place", ServerState.Map()));
                    user.Data.ExtractNode("userItems").DictionaryValue[id] = record;
                }
                Put(changed, record, "bag", Count(record, "bag") + d.Value);
            }
        }

        /// <summary>
        /// Ends a fight of the user with rolls of the roll group, the first free ones costing nothing,
        /// and gives them as the fight's reward tells them to the client.
        /// </summary>
        public TreeNode GiveFightRoll(User user, int rollGroupId, int free, int rolls)
        {
            lock (_state.Sync)
            {
                user.Roll = new FightRoll { GroupId = rollGroupId, Free = free, Rolls = rolls };
            }
            return ServerState.Map(("rollGroupId", rollGroupId), ("free", free), ("rolls", rolls));
        }

        /// <summary>
        /// A roll of the user's last fight: after the free ones each costs the roll group's next
        /// openCost in the money of openMoneyType; the prize is the group's rest item at the position
        /// (in content order), put in the bag.
        /// </summary>
        private TreeNode Roll(Client client, TreeNode command)
        {
            FightRoll roll = client.User.Roll;
            TreeNode group = roll == null ? null : _state.Content.ExtractNodeSafe("rollGroups").ExtractNode(roll.GroupId.ToString());
            if (group == null || roll.Used >= roll.Rolls)
            {
                return Error("No rolls left");
            }
            var prizes = group.ExtractNodeSafe("restItems").DictionaryValue.ToList();
            var prize = prizes[command.ExtractInt("position") % prizes.Count];
            var delta = new Dictionary<int, int> { [int.Parse(prize.Key)] = prize.Value.IntValue };
            int paid = roll.Used - roll.Free;
            if (paid >= 0)
            {
                int money = _state.Content.ExtractNodeSafe("moneyTypes").DictionaryValue.Values
                    .First(m => m.ExtractInt("code") == group.ExtractInt("openMoneyType")).ExtractInt("itemId");
                delta[money] = delta.GetValueOrDefault(money) - group.ExtractNodeSafe("openCost").ListValue[paid].IntValue;
            }
            if (delta.Any(d => d.Value < 0 && Items(client.User).Where(r => Template(r) == d.Key).Sum(r => Count(r, "bag")) < -d.Value))
            {
                return Error("Not enough money");
            }
            var changed = new Dictionary<string, TreeNode>();
            AddToBag(client.User, delta, changed);
            ChangeUserData(client.User, ServerState.Map(("userItems", new TreeNode(changed))));
            roll.Used++;
            return ServerState.Map(("items", ServerState.Map(("items", ServerState.Map((prize.Key, prize.Value))))));
        }

        /// <summary>
        /// Moves cnt of an item from one place to another; what is put on the doll sends the
        /// items worn in the same slot back to the bag.
        /// </summary>
        private TreeNode ReplaceItem(Client client, TreeNode command)
        {
            TreeNode record = Item(client.User, command);
            string from = command.ExtractString("from"), to = command.ExtractString("to");
            int count = command.ExtractInt("cnt");
            if (record == null || count < 1 || Count(record, from) < count)
            {
                return Error("No such item there");
            }
            var changed = new Dictionary<string, TreeNode>();
            if (to == "doll")
            {
                foreach (TreeNode worn in Items(client.User).Where(r => r != record && Count(r, "doll") > 0 && Slot(r) == Slot(record)).ToList())
                {
                    Put(changed, worn, "bag", Count(worn, "bag") + Count(worn, "doll"));
                    Put(changed, worn, "doll", 0);
                }
            }
            Put(changed, record, from, Count(record, from) - count);
            Put(changed, record, to, Count(record, to) + count);
            ChangeUserData(client.User, ServerState.Map(("userItems", new TreeNode(changed))));
            return ServerState.Map(("status", true));
        }

        private TreeNode SkinItem(Client client, TreeNode command)
        {
            TreeNode record = Item(client.User, command);
            if (record == null)
            {
                return Error("Unknown item");
            }
            record.DictionaryValue["skinId"] = new TreeNode(command.ExtractInt("itemSkinId"));
            ChangeUserData(client.User, ServerState.Map(("userItems", ServerState.Map((record.ExtractString("id"), record)))));
            return ServerState.Map(("status", true));
        }

        private TreeNode UseItem(Client client, TreeNode command)
        {
            TreeNode record = Item(client.User, command);
            string place = command.ExtractString("place");
            if (record == null || Count(record, place) < 1)
            {
                return Error("No such item there");
            }
            var changed = new Dictionary<string, TreeNode>();
            Put(changed, record, place, Count(record, place) - 1);
            TreeNode reward = _state.ChestDrops.ExtractNode(Template(record).ToString()) == null ? null : OpenChest(client.User, Template(record), changed);
            ChangeUserData(client.User, ServerState.Map(("userItems", new TreeNode(changed))));
            if (reward != null)
            {
                string prefab = ContentItem(Template(record)).ExtractString("prefab");
                TreeNode decoration = _state.Content.ExtractNodeSafe("chatDecorations").DictionaryValue?.Values.FirstOrDefault(d => d.ExtractString("prefab") == prefab);
                TreeNode message = ServerState.Map(("cmd", "chatMessage"), ("text", ContentItem(Template(record)).ExtractString("title")), ("time", Now()),
                    ("chatDecorationId", decoration.ExtractInt("id")), ("reward", reward));
                Clients(c => c.User == client.User).ForEach(c => c.Write(message));
            }
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// Gives what the chest drops (chestDrops): a drop whose time-limited copy (content validity)
        /// the user holds is prolonged by its validity for each one, a drop the user holds and that
        /// has a destroyCost is refunded by it, the rest go to the bag. Returns the reward's parts:
        /// "items" gained (refunds' pay included), "refunds" and "prolongationItems" (seconds).
        /// </summary>
        private TreeNode OpenChest(User user, int chest, Dictionary<string, TreeNode> changed)
        {
            var gained = new Dictionary<int, int>();
            var refunds = new Dictionary<string, TreeNode>();
            var prolonged = new Dictionary<string, TreeNode>();
            foreach (var drop in _state.ChestDrops.ExtractNode(chest.ToString()).DictionaryValue)
            {
                int itemId = int.Parse(drop.Key), count = drop.Value.IntValue;
                TreeNode held = Items(user).FirstOrDefault(r => Template(r) == itemId);
                int validity = ContentItem(itemId).ExtractInt("validity");
                Dictionary<string, TreeNode> destroyCost = ContentItem(itemId).ExtractNodeSafe("destroyCost").DictionaryValue;
                if (held != null && validity > 0)
                {
                    held.DictionaryValue["expireTime"] = new TreeNode(Math.Max(held.ExtractDouble("expireTime"), Now()) + validity * count);
                    changed[held.ExtractString("id")] = held;
                    prolonged[drop.Key] = new TreeNode(validity * count);
                }
                else if (held != null && destroyCost != null)
                {
                    refunds[drop.Key] = new TreeNode(count);
                    foreach (var cost in destroyCost)
                    {
                        gained[int.Parse(cost.Key)] = gained.GetValueOrDefault(int.Parse(cost.Key)) + cost.Value.IntValue * count;
                    }
                }
                else
                {
                    gained[itemId] = gained.GetValueOrDefault(itemId) + count;
                }
            }
            AddToBag(user, gained, changed);
            return ServerState.Map(("items", new TreeNode(gained.ToDictionary(g => g.Key.ToString(), g => new TreeNode(g.Value)))),
                ("refunds", new TreeNode(refunds)), ("prolongationItems", new TreeNode(prolonged)));
        }

        /// <summary>
        /// Rolls the roll group's restItems for the user at once: they go to the bag, and the user's
        /// clients get the change and an "instantRoll" with them as one chunk.
        /// </summary>
        public void InstantRoll(User user, int rollGroupId)
        {
            lock (_state.Sync)
            {
                TreeNode items = _state.Content.ExtractNodeSafe("rollGroups").ExtractNodeSafe(rollGroupId.ToString()).ExtractNodeSafe("restItems");
                var changed = new Dictionary<string, TreeNode>();
                AddToBag(user, (items.DictionaryValue ?? new Dictionary<string, TreeNode>()).ToDictionary(i => int.Parse(i.Key), i => i.Value.IntValue), changed);
                ChangeUserData(user, ServerState.Map(("userItems", new TreeNode(changed))));
                TreeNode message = ServerState.Map(("cmd", "instantRoll"), ("groupId", rollGroupId),
                    ("chunks", new TreeNode(new List<TreeNode> { ServerState.Map(("items", items)) })));
                Clients(c => c.User == user).ForEach(c => c.Write(message));
            }
        }

        private TreeNode ContentItem(int itemId)
        {
            return _state.Content.ExtractNodeSafe("items").ExtractNodeSafe(itemId.ToString());
        }

        private static IEnumerable<TreeNode> Items(User user)
        {
            return user.Data.ExtractNodeSafe("userItems").DictionaryValue?.Values ?? Enumerable.Empty<TreeNode>();
        }

        private static TreeNode Item(User user, TreeNode command)
        {
            return user.Data.ExtractNodeSafe("userItems").ExtractNode(command.ExtractString("itemId") ?? string.Empty);
        }

        private static int Template(TreeNode record)
        {
            return record.ExtractNodeSafe("tpl").ExtractInt("id");
        }

        private int Slot(TreeNode record)
        {
            return ContentItem(Template(record)).ExtractInt("slotId");
        }

        private static int Count(TreeNode record, string place)
        {
            return record.ExtractNodeSafe("place").ExtractInt(place ?? string.Empty);
        }

        /// <summary>
        /// Sets the count in the place and notes the record as changed; a record left with nothing
        /// anywhere is noted as removed.
        /// </summary>
        private static void Put(Dictionary<string, TreeNode> changed, TreeNode record, string place, int count)
        {
            record.ExtractNode("place").DictionaryValue[place] = new TreeNode(count);
            bool held = record.ExtractNode("place").DictionaryValue.Values.Any(c => c.IntValue > 0);
            changed[record.ExtractString("id")] = held ? record : new TreeNode();
        }

        private TreeNode GetUser(Client client, TreeNode command)
        {
            User user = _state.Users.Find(u => u.Id == command.ExtractInt("userId"));
            return user == null ? Error("Unknown user") : ServerState.Map(("user", user.Data.DictionaryValue["user"]));
        }

        /// <summary>
        /// A rating's rows by value, best first: the data file's players and the users with a value in
        /// their "ratingValues". The top topSize places, and with myPlace the user's own row (also in
        /// the rows) and place.
        /// </summary>
        private TreeNode GetRatingList(Client client, TreeNode command)
        {
            string ratingId = command.ExtractInt("ratingId").ToString();
            var rows = new List<(TreeNode miniData, int value)>();
            foreach (TreeNode player in _state.Ratings.ExtractNodeSafe(ratingId).ListValue ?? new List<TreeNode>())
            {
                rows.Add((player, player.ExtractInt("value")));
            }
            foreach (User user in _state.Users)
            {
                TreeNode value = user.Data.ExtractNodeSafe("ratingValues").ExtractNode(ratingId);
                if (value != null)
                {
                    rows.Add((ServerState.Map(("id", user.Id), ("nick", user.Nick)), value.IntValue));
                }
            }
            rows = rows.OrderByDescending(row => row.value).ToList();
            bool myPlace = command.ExtractBool("myPlace");
            var data = new List<TreeNode>();
            TreeNode answer = ServerState.Map(("data", new TreeNode(data)));
            for (int i = 0; i < rows.Count; i++)
            {
                TreeNode item = ServerState.Map(("miniData", rows[i].miniData), ("value", rows[i].value), ("position", i + 1));
                bool mine = myPlace && rows[i].miniData.ExtractInt("id") == client.User.Id;
                if (i < command.ExtractInt("topSize") || mine)
                {
                    data.Add(item);
                }
                if (mine)
                {
                    answer.DictionaryValue["place"] = new TreeNode(i + 1);
                    answer.DictionaryValue["myRatingObject"] = item;
                }
            }
            return answer;
        }
    }
}
