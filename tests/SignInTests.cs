/*
 * Runs the sign-in sequence against an auth server and a game server hosted in-process on loopback
 * ports. GameSession signs in through the auth server, keeps cookies in PlayerPrefs and connects
 * StreamLuasrv, and the constructor records StreamLuasrv's events into lists. RunUntil pumps the
 * dispatcher and the engine until a condition holds, failing after 15 seconds. The later tests
 * drive StreamLuasrv directly, including against a raw socket, to check sequencing, pushes,
 * refusals and ping timeouts. Dispose stops the session, disconnects, drops the subscriptions and
 * shuts both servers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication.Exceptions;
using GARDETOR.Graphs;
using PrideRen.Data.Commands;
using PrideRen.EventModel;
using PrideRen.Net;
using PrideRen.NetModule.StreamLuasrv;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.Threading;
using StandInServers;
using UnityEngine;
using Xunit;

/// <summary>
/// The start's sign-in, game server connection and data hand-off against the stand-in servers,
/// run in-process on free loopback ports.
/// </summary>
public class SignInTests : IDisposable
{
    /// <summary>
    /// The state is loaded for each test instance, so server-side changes do not carry over between
    /// tests.
    /// </summary>
    private readonly ServerState _state = ServerState.Load(Path.Combine(AppContext.BaseDirectory, "server-data.json"));
    private readonly GameServer _game;
    private readonly AuthServer _auth;
    private readonly List<SubscriptionToken> _tokens = new List<SubscriptionToken>();
    private readonly List<TreeNode> _content = new List<TreeNode>();
    private readonly List<TreeNode> _userData = new List<TreeNode>();
    private readonly List<TreeNode> _pushes = new List<TreeNode>();
    private readonly List<Exception> _errors = new List<Exception>();
    private readonly List<string> _published = new List<string>();
    private GameSession _session;

    public SignInTests()
    {
        Engine.Reset();
        // Each test gets its own data folder, so files saved by one test are not read by another.
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "SignInTests", Guid.NewGuid().ToString("N"));
        _game = new GameServer(_state, 0);
        _game.Start();
        // A listener on port 0 gets a free port from the OS. It is stopped again so the auth
        // server can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        _auth = new AuthServer(_state, ((IPEndPoint)probe.LocalEndpoint).Port);
        probe.Stop();
        _auth.Start();
        // The tokens are kept so that Dispose can unsubscribe. GlobalEvents is global and would
        // otherwise feed the lists of later tests.
        _tokens.Add(GlobalEvents.GetEvent<ContentTreeLoadedEvent>().Subscribe(_content.Add, true));
        _tokens.Add(GlobalEvents.GetEvent<UserDataTreeLoadedEvent>().Subscribe(_userData.Add, true));
        _tokens.Add(GlobalEvents.GetEvent<StreamLuasrvMessage>().Subscribe(_pushes.Add, true));
        _tokens.Add(GlobalEvents.GetEvent<StreamLuasrvError>().Subscribe(_errors.Add, true));
        _tokens.Add(GlobalEvents.GetEvent<StreamLuasrvConnected>().Subscribe(() => _published.Add("connected"), true));
        _tokens.Add(GlobalEvents.GetEvent<AmfContentParsedEvent>().Subscribe(() => _published.Add("content"), true));
        _tokens.Add(GlobalEvents.GetEvent<UserInfoLoadedEvent>().Subscribe(() => _published.Add("user"), true));
    }

    public void Dispose()
    {
        _session?.Stop();
        StreamLuasrv.Get.Disconnect();
        _tokens.ForEach(t => t.Dispose());
        _auth.Dispose();
        _game.Dispose();
    }

    private static void RunUntil(Func<bool> done)
    {
        // The wait is bounded by real time rather than engine time. Each pass delivers queued
        // callbacks, then advances the engine by 0.01.
        DateTime deadline = DateTime.UtcNow.AddSeconds(15);
        while (!done())
        {
            Assert.True(DateTime.UtcNow < deadline, "timed out");
            Dispatcher.Current.Update();
            Engine.Step(0.01f);
        }
    }

    /// <summary>
    /// Starts a new session and waits for the crawler to finish and for the count-th user-data and
    /// content trees. The lists are never cleared, so count is cumulative: 1 for the first sign-in,
    /// 2 for the second.
    /// </summary>
    private void SignIn(int count)
    {
        _session?.Stop();
        _session = new GameSession(_auth.Url, "en", "pc", "1280x720");
        GraphCrawler crawler = _session.Start();
        RunUntil(() => crawler.Finished && _userData.Count == count && _content.Count == count);
    }

    private int SignedInUserId()
    {
        // The newest user-data tree holds the id of the user who signed in.
        return _userData.Last().ExtractNode("user").ExtractInt("id");
    }

    [Fact]
    public void NewInstallCreatesAUserAndTheKeptCookieEntersItAgain()
    {
        SignIn(1);

        // With no cookie the server creates a user and appends it, and that user's token becomes
        // the saved user cookie.
        User created = _state.Users.Last();
        Assert.Equal(created.Id, SignedInUserId());
        Assert.Equal(created.Token, PlayerPrefs.GetString("setCookie[user]"));
        Assert.Equal("Carbine", _content[0].ExtractNode("items").ExtractNode("101").ExtractString("title"));
        // OrderBy on a bool is stable and puts false first. This keeps connected before user and
        // moves content last, so the check does not depend on when content was published.
        Assert.Equal(new[] { "connected", "user", "content" }, _published.OrderBy(p => p == "content"));
        Assert.True(StreamLuasrv.Get.IsConnected);

        // The second sign-in uses the saved cookie, so it enters the same user and creates none.
        SignIn(2);

        Assert.Equal(created.Id, SignedInUserId());
        Assert.Same(created, _state.Users.Last());
    }

    [Fact]
    public void AnAccountEntersItsSelectedUserOrElseTheLastSignedIn()
    {
        Account pilot = _state.Accounts[0];
        // With SelectedUserId set to 0, the account enters its last signed-in user, which is 11.
        pilot.SelectedUserId = 0;
        _session = new GameSession(_auth.Url, "en", "pc", "1280x720");
        // The account login runs first and saves the account cookie, which the sign-ins below then
        // use.
        IAsyncRequest login = _session.Service.Builder.LoginWithGuestAttach("pilot@example.org", "hangar7", true);
        login.Start();
        RunUntil(() => login.Finished);
        Assert.Equal(pilot.Token, PlayerPrefs.GetString("setCookie[account]"));

        SignIn(1);
        Assert.Equal(11, SignedInUserId());
        Assert.False(_session.SignIn.ProcessData.UserChanged);

        // Selecting user 12 switches the user entered and sets UserChanged.
        pilot.SelectedUserId = 12;
        SignIn(2);
        Assert.Equal(12, SignedInUserId());
        Assert.Equal(2, _session.SignIn.ProcessData.Account.Users.Count);
        Assert.True(_session.SignIn.ProcessData.UserChanged);
    }

    [Fact]
    public void ServerErrorLeavesNoSessionAndMaintenanceFailsTheSignIn()
    {
        _session = new GameSession(_auth.Url, "en", "pc", "1280x720");
        // With this nickname, creating the user fails on the server. The crawler still resolves,
        // but it leaves no enter info and no user cookie.
        _session.Service.Settings.CreateUserParams.Nickname = "Scout";
        GraphCrawler taken = _session.Start();
        RunUntil(() => taken.Finished);

        Assert.True(taken.Resolved);
        Assert.Null(_session.SignIn.ProcessData.CurrentEnterInfo);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("setCookie[user]"));

        // In maintenance the server refuses the sign-in, and the crawler fails.
        _state.Maintenance = true;
        GraphCrawler closed = _session.Start();
        RunUntil(() => closed.Finished);

        Assert.True(closed.Failed);
        Exception error = closed.Error;
        // The failure may be wrapped, so the loop walks inner exceptions down to a
        // ResponseException. If none is found, the cast below yields null and the test fails.
        while (!(error is ResponseException) && error != null)
        {
            error = error.InnerException;
        }
        Assert.Equal(ResponseException.ErrorType.TechWorks, ((ResponseException)error).errorData.type);
        Assert.False(StreamLuasrv.Get.IsConnected);
    }

    private void Connect(Session session, string key)
    {
        // Connects to the game server's own address using the session's cid. The key decides
        // whether the server accepts the enter.
        StreamLuasrv.Get.Connect(_state.Env.ToString(), session.Cid, key, "en", "pc", ConnectionInfo.ParseSocketInfo(_game.Address));
    }

    /// <summary>
    /// A raw command whose public fields give the command name, key and value. The customData check
    /// below reads that value back.
    /// </summary>
    private class StoreCustomDataCmd : BaseCommand
    {
        public string cmd = "storeCustomData";
        public string key = "tutorial";
        public int val = 3;
    }

    [Fact]
    public void GameServerAnswersEachCommandBySeqAndItsPushesArePublished()
    {
        User scout = _state.Users[0];
        // The key of the newest session is the one just created, so the enter succeeds and the
        // user data is pushed first.
        Connect(_state.NewSession(scout), _state.Sessions.Values.Last().Key);
        RunUntil(() => _pushes.Count == 1);
        Assert.Equal(new[] { "connected" }, _published);
        Assert.Equal(("userData", scout.Id), (_pushes[0].ExtractString("cmd"), _pushes[0].ExtractNode("data").ExtractNode("user").ExtractInt("id")));

        var answers = new List<string>();
        // Both commands finish task 501. The first succeeds, and the second is answered with an
        // error because the task is already finished. Answers are matched by seq, and the
        // assertion expects them in the order sent.
        new FinishTaskLuasrvCommand(501).PrepareAndSend(a => answers.Add("first " + (a.ExtractNode("userTask").ExtractDouble("finished") > 0)), e => answers.Add("first " + e));
        new FinishTaskLuasrvCommand(501).PrepareAndSend(a => answers.Add("second ok"), e => answers.Add("second " + e));
        var stored = new StoreCustomDataCmd().Send(false);
        stored.PrepareAndSend(() => answers.Add("stored"), e => answers.Add(e));
        // The chat message gets no answer and only produces the third push.
        new SendChatMessageLuasrvCommand("hello", 3).PrepareAndSend();
        RunUntil(() => answers.Count == 3 && _pushes.Count == 3);

        Assert.Equal(new[] { "first True", "second Task is finished", "stored" }, answers);
        Assert.Equal(true, stored.AnswerData["status"]);
        Assert.Equal(3, scout.Profile["customData"].ExtractInt("tutorial"));
        Assert.Equal("userDataChanged", _pushes[1].ExtractString("cmd"));
        Assert.Equal(("chatMessage", "hello", scout.Nick), (_pushes[2].ExtractString("cmd"), _pushes[2].ExtractString("text"), _pushes[2].ExtractString("nick")));
    }

    [Fact]
    public void RefusedConnectionAndRefusedEnterRaiseTheError()
    {
        // A listener that is opened and then stopped leaves a port with nothing listening, so the
        // connect is refused.
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        StreamLuasrv.Get.Connect("1", "cid", "key", "en", "pc", ConnectionInfo.ParseSocketInfo("127.0.0.1:" + port));
        RunUntil(() => _errors.Count == 1);
        Assert.IsType<SocketException>(_errors[0]);

        // This session is real but the key is wrong, so the server refuses the enter with Unknown
        // session.
        Connect(_state.NewSession(_state.Users[0]), "stolen");
        RunUntil(() => _errors.Count == 2);
        Assert.Contains("Unknown session", _errors[1].Message);
        Assert.False(StreamLuasrv.Get.IsConnected);
        // Neither attempt published connected.
        Assert.Empty(_published);

        var failed = new List<string>();
        // Sending while disconnected fails the command with the text Disconnected.
        new FinishTaskLuasrvCommand(501).PrepareAndSend(null, failed.Add);
        RunUntil(() => failed.Count == 1);
        Assert.Equal("Disconnected", failed[0]);
    }

    [Fact]
    public void AnUnansweredPingBreaksTheLink()
    {
        // The test plays the server by hand. It accepts, reads one framed enter message, answers
        // with only its seq, and then sends nothing more, so the next ping goes unanswered.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        // A short ping interval makes the timeout come quickly. The value is set back below
        // because StreamLuasrv.Get is shared across tests.
        StreamLuasrv.Get.PingInterval = 50;
        StreamLuasrv.Get.Connect("1", "cid", "key", "en", "pc", ConnectionInfo.ParseSocketInfo(silent.LocalEndpoint.ToString()));
        using (TcpClient server = silent.AcceptTcpClient())
        {
            Stream stream = server.GetStream();
            var header = new byte[4];
            // Each frame has a 4-byte header, and only its last byte is read as the length. This
            // holds while a message is under 256 bytes.
            stream.ReadExactly(header);
            var enter = new byte[header[3]];
            stream.ReadExactly(enter);
            byte[] answer = ServerState.Write(ServerState.Map(("seq", ServerState.Read(enter).ExtractInt("seq"))));
            // The answer is framed the same way, with its length in the fourth header byte.
            stream.Write(new byte[] { 0, 0, 0, (byte)answer.Length }.Concat(answer).ToArray());
            RunUntil(() => _errors.Count == 1);
        }
        StreamLuasrv.Get.PingInterval = 10000;
        silent.Stop();

        Assert.Equal(new[] { "connected" }, _published);
        // The connection was made, and the unanswered ping then ends it with a timeout.
        Assert.IsType<TimeoutException>(_errors[0]);
    }
}
