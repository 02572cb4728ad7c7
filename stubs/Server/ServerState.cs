// Stand-in servers: the state the sign-in service and the game server share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace StandInServers
{
    public class User
    {
        public int Id;
        public string Nick;
        public string Token;
        public double LoginTime;
        public Account Account;

        /// <summary>
        /// Until when (Unix seconds) a moderator muted the user, and why.
        /// </summary>
        public double MutedUntil;
        public string MuteReason;

        /// <summary>
        /// The user's records, as the game server sends them after enter; "user" holds the profile.
        /// </summary>
        public TreeNode Data;

        /// <summary>
        /// The rolls of the user's last fight.
        /// </summary>
        public FightRoll Roll;

        public Dictionary<string, TreeNode> Profile
        {
            get { return Data.DictionaryValue["user"].DictionaryValue; }
        }
    }

    public class FightRoll
    {
        public int GroupId;
        public int Free;
        public int Rolls;
        public int Used;
    }

    public class Account
    {
        public int Id;
        public string Email;
        public string Password;
        public string SocialId;
        public string Token;
        public string ResetCode;
        public int SelectedUserId;
        public readonly List<User> Users = new List<User>();
    }

    public class Session
    {
        public string Cid;
        public string Key;
        public User User;
    }

    /// <summary>
    /// Content, the new user's records and the accounts come from the data file; everything else
    /// lives in memory. Callers hold Sync while they read or change it.
    /// </summary>
    public partial class ServerState
    {
        public readonly object Sync = new object();
        public readonly List<User> Users = new List<User>();
        public readonly List<Account> Accounts = new List<Account>();
        public readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();

        /// <summary>
        /// The latest chat messages, oldest first.
        /// </summary>
        public readonly List<TreeNode> Chat = new List<TreeNode>();
        public TreeNode Content;
        public TreeNode NewUser;
        /// <summary>
        /// What each chest gives when opened: chest item id to (item id to count).
        /// </summary>
        public TreeNode ChestDrops;

        /// <summary>
        /// The other players of each rating (by rating id): their mini data with their value.
        /// </summary>
        public TreeNode Ratings;
        public int Env;
        public bool Maintenance;
        public string AuthUrl;
        public string GameAddress;

        public static ServerState Load(string path)
        {
            TreeNode data = FromJson(JsonDocument.Parse(File.ReadAllText(path)).RootElement);
            var state = new ServerState
            {
                Env = data.ExtractInt("env"),
                Content = data.ExtractNode("content"),
                NewUser = data.ExtractNode("newUser"),
                ChestDrops = data.ExtractNodeSafe("chestDrops"),
                Ratings = data.ExtractNode("ratings"),
            };
            state.Chat.AddRange(data.ExtractNodeSafe("chat").ListValue ?? new List<TreeNode>());
            state.Clans.AddRange(data.ExtractNodeSafe("clans").ListValue ?? new List<TreeNode>());
            foreach (TreeNode item in data.ExtractNode("accounts").ListValue)
            {
                var account = state.AddAccount(item.ExtractString("email"), item.ExtractString("password"), null);
                account.Id = item.ExtractInt("id");
                account.SelectedUserId = item.ExtractInt("selectedUserId");
                foreach (TreeNode userItem in item.ExtractNode("users").ListValue)
                {
                    User user = state.AddUser(userItem.ExtractString("nick"), account);
                    user.Id = userItem.ExtractInt("id");
                    user.Profile["id"] = new TreeNode(user.Id);
                    user.Profile["level"] = new TreeNode(userItem.ExtractInt("level"));
                    user.LoginTime = userItem.ExtractDouble("loginTime");
                    foreach (var stat in userItem.ExtractNodeSafe("stats").DictionaryValue ?? new Dictionary<string, TreeNode>())
                    {
                        user.Profile[stat.Key] = stat.Value;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// A user with the new user's records of the data file; events there with no start begin now.
        /// </summary>
        public User AddUser(string nick, Account account)
        {
            var user = new User
            {
                Id = Users.Count == 0 ? 1 : Users.Max(u => u.Id) + 1,
                Nick = nick,
                Token = NewToken(),
                Data = Read(Write(NewUser)),
            };
            user.Profile["id"] = new TreeNode(user.Id);
            user.Profile["nick"] = new TreeNode(nick);
            foreach (TreeNode userEvent in user.Data.ExtractNodeSafe("userEvents").DictionaryValue?.Values ?? Enumerable.Empty<TreeNode>())
            {
                if (userEvent.ExtractDouble("started") == 0)
                {
                    userEvent.DictionaryValue["started"] = new TreeNode((double)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
                }
            }
            Users.Add(user);
            Attach(user, account);
            return user;
        }

        public Account AddAccount(string email, string password, string socialId)
        {
            var account = new Account
            {
                Id = Accounts.Count == 0 ? 1 : Accounts.Max(a => a.Id) + 1,
                Email = email,
                Password = password,
                SocialId = socialId,
                Token = NewToken(),
            };
            Accounts.Add(account);
            return account;
        }

        /// <summary>
        /// A user without an account joins the given one.
        /// </summary>
        public static void Attach(User user, Account account)
        {
            if (user != null && account != null && user.Account == null)
            {
                user.Account = account;
                account.Users.Add(user);
            }
        }

        public Session NewSession(User user)
        {
            var session = new Session { Cid = NewToken(), Key = NewToken(), User = user };
            Sessions[session.Cid] = session;
            return session;
        }

        public static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        public static byte[] Write(TreeNode node)
        {
            var stream = new MemoryStream();
            Serialization.Serialize(new AmfComposer(stream), node);
            return stream.ToArray();
        }

        public static TreeNode Read(byte[] bytes)
        {
            return Serialization.Deserialize<TreeNode>(new AmfParser(new MemoryStream(bytes)));
        }

        public static TreeNode Map(params (string key, object value)[] entries)
        {
            var map = new Dictionary<string, TreeNode>();
            foreach (var entry in entries)
            {
                map[entry.key] = entry.value as TreeNode ?? entry.value switch
                {
                    int i => new TreeNode(i),
                    double d => new TreeNode(d),
                    bool b => new TreeNode(b),
                    string s => new TreeNode(s),
                    _ => new TreeNode(),
                };
            }
            return new TreeNode(map);
        }

        private static TreeNode FromJson(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    return new TreeNode(element.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value)));
                case JsonValueKind.Array:
                    return new TreeNode(element.EnumerateArray().Select(FromJson).ToList());
                case JsonValueKind.String:
                    return new TreeNode(element.GetString());
                case JsonValueKind.Number:
                    return element.TryGetInt32(out int value) ? new TreeNode(value) : new TreeNode(element.GetDouble());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return new TreeNode(element.GetBoolean());
                default:
                    return new TreeNode();
            }
        }
    }
}
