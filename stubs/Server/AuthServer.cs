// Stand-in sign-in service: HTTP GET {url}auth.{cmd}?... answered with one AMF3 map, the content
// tree at {url}content, and a blank placeholder picture (thumbnail.png) at {url}thumbnail.png.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace StandInServers
{
    public class AuthServer : IDisposable
    {
        private const string UserCookie = "setCookie[user]";
        private const string AccountCookie = "setCookie[account]";

        private readonly HttpListener _listener = new HttpListener();
        private readonly ServerState _state;
        private readonly Dictionary<string, Func<NameValueCollection, TreeNode>> _commands;

        /// <summary>
        /// The videos' thumbnail urls in the data file are taken relative to the service's url.
        /// </summary>
        public AuthServer(ServerState state, int port)
        {
            _state = state;
            Url = "http://127.0.0.1:" + port + "/";
            state.AuthUrl = Url;
            foreach (TreeNode video in state.Content.ExtractNodeSafe("playItem").DictionaryValue?.Values ?? Enumerable.Empty<TreeNode>())
            {
                TreeNode thumbnail = video.ExtractNode("thumbnail");
                thumbnail.DictionaryValue["url"] = new TreeNode(new Uri(new Uri(Url), thumbnail.ExtractString("url")).ToString());
            }
            _listener.Prefixes.Add(Url);
            _commands = new Dictionary<string, Func<NameValueCollection, TreeNode>>
            {
                { "createUser", CreateUser },
                { "enter", Enter },
                { "getUsers", q => AccountReply(AccountByCookie(q), null) },
                { "checkCrossProjectToken", q => AccountReply(_state.Accounts.Find(a => a.Token == q["token"]), null) },
                { "login", Login },
                { "createAccount", q => CreateAccount(q, null) },
                { "loginBySocialId", q => LoginWithAccount(q, _state.Accounts.Find(a => a.SocialId == SocialId(q))) },
                { "createAccountBySocialId", q => CreateAccount(q, SocialId(q)) },
                { "fieldCheck", FieldCheck },
                { "getConfig", q => EnterReply(null, ServerState.Map(("status", true))) },
                { "getResetPasswordCode", ResetPasswordCode },
                { "confirmResetPasswordCode", ConfirmResetPasswordCode },
            };
        }

        public string Url { get; private set; }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "AuthServer" }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            Func<NameValueCollection, TreeNode> command = null;
            TreeNode reply = null;
            lock (_state.Sync)
            {
                if (path == "/content")
                {
                    reply = _state.Content;
                }
                else if (path.StartsWith("/auth.", StringComparison.Ordinal) && _commands.TryGetValue(path.Substring(6), out command))
                {
                    reply = _state.Maintenance
                        ? ServerState.Map(("error", "The game is under maintenance"), ("label", "maintenance"))
                        : command(context.Request.QueryString);
                }
            }
            byte[] body = reply == null ? null : ServerState.Write(reply);
            context.Response.ContentType = "application/x-amf";
            if (path == "/thumbnail.png")
            {
                body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "thumbnail.png"));
                context.Response.ContentType = "image/png";
            }
            Console.WriteLine("auth: " + path + " -> " + (body == null ? "404" : reply?.ExtractString("error") ?? "ok"));
            if (body == null)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }

        private static TreeNode Error(string text)
        {
            return ServerState.Map(("error", text));
        }

        private TreeNode CreateUser(NameValueCollection query)
        {
            string nick = query["nick"] ?? "Player" + (_state.Users.Count + 1);
            if (_state.Users.Exists(u => u.Nick == nick))
            {
                return Error("Nick is taken");
            }
            return EnterReply(_state.AddUser(nick, AccountByCookie(query)), null);
        }

        /// <summary>
        /// With a userId: that user of the cookie's account, which becomes its selected user;
        /// without: the user of the user cookie.
        /// </summary>
        private TreeNode Enter(NameValueCollection query)
        {
            Account account = AccountByCookie(query);
            User user = query["userId"] == null
                ? _state.Users.Find(u => u.Token == query[UserCookie])
                : account == null ? null : account.Users.Find(u => u.Id.ToString() == query["userId"]);
            if (user == null)
            {
                return Error("Unknown user");
            }
            if (account != null)
            {
                account.SelectedUserId = user.Id;
            }
            return EnterReply(user, null);
        }

        /// <summary>
        /// Opens a game server session for the user and names the user's cookie; without a user,
        /// only the settings part.
        /// </summary>
        private TreeNode EnterReply(User user, TreeNode reply)
        {
            reply = reply ?? ServerState.Map(("status", true));
            var map = reply.DictionaryValue;
            map["initTime"] = new TreeNode((double)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            map["timezoneOffset"] = new TreeNode(0);
            map["contentDomain"] = new TreeNode(_state.AuthUrl + "content");
            map["configs"] = ServerState.Map(("gameServer", _state.GameAddress));
            if (user != null)
            {
                Session session = _state.NewSession(user);
                user.LoginTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                map["cid"] = new TreeNode(session.Cid);
                map["env"] = new TreeNode(_state.Env);
                map["key"] = new TreeNode(session.Key);
                map["tcp"] = new TreeNode(_state.GameAddress);
                map["http"] = new TreeNode(_state.AuthUrl);
                map[UserCookie] = new TreeNode(user.Token);
            }
            return reply;
        }

        private Account AccountByCookie(NameValueCollection query)
        {
            return _state.Accounts.Find(a => a.Token == query[AccountCookie]);
        }

        private static string SocialId(NameValueCollection query)
        {
            return query["appCode"] + ":" + query["token"];
        }

        private TreeNode AccountReply(Account account, string error)
        {
            if (account == null)
            {
                return Error(error ?? "Unknown account");
            }
            var users = account.Users.Select(u => ServerState.Map(("id", u.Id), ("level", u.Profile["level"]), ("nick", u.Nick), ("loginTime", u.LoginTime))).ToList();
            return ServerState.Map(("id", account.Id), ("email", account.Email ?? string.Empty), ("selectedUserId", account.SelectedUserId),
                ("users", new TreeNode(users)), (AccountCookie, account.Token));
        }

        private TreeNode Login(NameValueCollection query)
        {
            Account account = _state.Accounts.Find(a => a.Email == query["email"]);
            return account == null || account.Password != query["password"] ? Error("Wrong email or password") : LoginWithAccount(query, account);
        }

        /// <summary>
        /// A guest (a user cookie whose user has no account) joins the account it logs in to.
        /// </summary>
        private TreeNode LoginWithAccount(NameValueCollection query, Account account)
        {
            ServerState.Attach(_state.Users.Find(u => u.Token == query[UserCookie]), account);
            return AccountReply(account, null);
        }

        private TreeNode CreateAccount(NameValueCollection query, string socialId)
        {
            TreeNode check = socialId == null ? FieldCheck(query) : null;
            if (check != null && !check.ExtractBool("status"))
            {
                return Error("Invalid account fields");
            }
            if (socialId != null && _state.Accounts.Exists(a => a.SocialId == socialId))
            {
                return Error("Account exists");
            }
            return LoginWithAccount(query, _state.AddAccount(query["email"], query["password"], socialId));
        }

        private TreeNode FieldCheck(NameValueCollection query)
        {
            var reply = ServerState.Map();
            string nick = query["nick"], email = query["email"], password = query["password"];
            if (nick != null && (nick.Length == 0 || _state.Users.Exists(u => u.Nick == nick)))
            {
                reply.DictionaryValue["nick"] = new TreeNode("Nick is taken or empty");
            }
            if (email != null && (!email.Contains('@') || _state.Accounts.Exists(a => a.Email == email)))
            {
                reply.DictionaryValue["email"] = new TreeNode("Email is taken or invalid");
            }
            if (password != null && password.Length < 6)
            {
                reply.DictionaryValue["password"] = new TreeNode("Password is too short");
            }
            reply.DictionaryValue["status"] = new TreeNode(reply.DictionaryValue.Count == 0);
            return reply;
        }

        /// <summary>
        /// The code would go out by mail; the stand-in prints it.
        /// </summary>
        private TreeNode ResetPasswordCode(NameValueCollection query)
        {
            Account account = _state.Accounts.Find(a => a.Email == query["email"]);
            if (account == null)
            {
                return Error("Unknown email");
            }
            account.ResetCode = new Random().Next(100000, 1000000).ToString();
            Console.WriteLine("auth: reset code for " + account.Email + ": " + account.ResetCode);
            return ServerState.Map(("status", true));
        }

        private TreeNode ConfirmResetPasswordCode(NameValueCollection query)
        {
            Account account = _state.Accounts.Find(a => a.ResetCode != null && a.ResetCode == query["resetCode"]);
            if (account == null || string.IsNullOrEmpty(query["newPassword"]))
            {
                return Error("Wrong reset code");
            }
            account.Password = query["newPassword"];
            account.ResetCode = null;
            return ServerState.Map(("status", true));
        }
    }
}
