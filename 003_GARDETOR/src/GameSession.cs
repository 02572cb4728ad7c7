/*
 * Signs in and loads the game's data in a chain of asynchronous requests. The constructor restores
 * the user and account cookies from PlayerPrefs, and every CookiesUpdated writes them back. Start
 * runs the FullAuth crawler, and the completion of each request in the chain is posted to
 * Dispatcher.Current, so OnSignedIn and OnContent run when the dispatcher is next updated. The
 * content request follows sign-in and the socket connection follows the content. The push
 * subscription made along the way receives the user's data, and Stop disposes it and disconnects.
 */
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Login;
using GARDETOR.Authentication.Settings;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs;
using PrideRen.EventModel;
using PrideRen.NetModule.StreamLuasrv;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.Threading;
using UnityEngine;

/// <summary>
/// The start's sign-in: FullAuth with the cookies kept in PlayerPrefs (a user it makes is published as
/// UserCreatedEvent), then the game server connection with the EnterInfo, the content tree from the
/// reply's contentDomain and the user's data that the game server sends after enter. Each tree is
/// published as it arrives (ContentTreeLoadedEvent, UserDataTreeLoadedEvent), then
/// AmfContentParsedEvent and UserInfoLoadedEvent, and the lobby window is shown. Later changes of the
/// user's data ("userDataChanged" pushes) go to UserDataMap.Change.
/// </summary>
public class GameSession
{
    private const string UserCookieKey = "setCookie[user]";
    private const string AccountCookieKey = "setCookie[account]";

    public readonly AuthenticationService Service = new AuthenticationService();

    private IAsyncRequest _connect;
    private SubscriptionToken _pushes;

    public GameSession(string apiUrl, string language, string platform, string resolution)
    {
        RequestMainData web = Service.Settings.WebRequestData;
        web.ApiUrl = apiUrl;
        web.Language = language;
        web.Platform = platform;
        web.Resolution = resolution;
        var kept = new Dictionary<string, string>();
        foreach (string key in new[] { UserCookieKey, AccountCookieKey })
        {
            // A missing or empty stored value is left out, so that cookie is not sent.
            string value = PlayerPrefs.GetString(key, null);
            if (!string.IsNullOrEmpty(value))
            {
                kept[key] = value;
            }
        }
        Service.Cookie.AppendDataToCookie(kept);
        Service.Cookie.CookiesUpdated += SaveCookies;
    }

    public FullAuth SignIn { get; private set; }

    public GraphCrawler Start()
    {
        SignIn = Service.CreateAuth(null, new ClientStepHandlers { ChooseUserId = new ChooseSelectedUser() });
        SignIn.Blackboard.UserCreated += nick => GlobalEvents.GetEvent<UserCreatedEvent>().Publish(nick);
        GraphCrawler crawler = SignIn.GetFullAuthCrawler();
        // The handler only posts the work, so OnSignedIn runs on the dispatcher and not in the
        // crawler's own callback.
        crawler.AddStateChangedHandler(request => Dispatcher.Current.PostTask(() => OnSignedIn(request)), AsyncRequestState.Finished);
        crawler.Start();
        return crawler;
    }

    public void Stop()
    {
        _pushes?.Dispose();
        StreamLuasrv.Get.Disconnect();
    }

    private void SaveCookies()
    {
        Save(UserCookieKey, Service.Cookie.GetUserCookie());
        Save(AccountCookieKey, Service.Cookie.GetAccountCookie());
        PlayerPrefs.Save();
    }

    private static void Save(string key, string value)
    {
        // A null cookie deletes its key, so a cleared cookie is not restored on the next start.
        if (value == null)
        {
            PlayerPrefs.DeleteKey(key);
        }
        else
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    private void OnSignedIn(IAsyncRequest request)
    {
        EnterInfo enter = SignIn.ProcessData.CurrentEnterInfo;
        // A failed sign-in, or one without an EnterInfo, is logged and ends the chain; this code
        // does not retry it.
        if (!request.Resolved || enter == null)
        {
            Logs.Add("GameSession: sign-in failed", request.Error, LoggerLevel.ERROR);
            return;
        }
        Logs.Add("GameSession: signed in " + enter, LoggerLevel.INFO);
        // The content tree is fetched from the contentDomain with the same settings and cookies as
        // sign-in, and the lambda passes the tree through unchanged.
        IAsyncRequest content = new RequestSender(Service.Settings, Service.Cookie).Request<TreeNode>(enter.configInfo.contentDomain, tree => tree, false);
        content.AddStateChangedHandler(r => Dispatcher.Current.PostTask(() => OnContent(r, enter)), AsyncRequestState.Finished);
        content.Start();
    }

    /// <summary>
    /// The game server is entered once the content is in, so the user's data always finds it.
    /// </summary>
    private void OnContent(IAsyncRequest request, EnterInfo enter)
    {
        var answer = request.Data as RequestAnswer<TreeNode>;
        if (answer == null || !answer.NoError)
        {
            // The cast to object lets ?? choose between the request's error and the answer's
            // error.
            Logs.Add("GameSession: no content", (object)request.Error ?? answer.Error, LoggerLevel.ERROR);
            return;
        }
        Logs.Add("GameSession: content loaded", LoggerLevel.INFO);
        GlobalEvents.GetEvent<ContentTreeLoadedEvent>().Publish(answer.Data);
        GlobalEvents.GetEvent<AmfContentParsedEvent>().Publish();

        // Pushes are subscribed before the connection starts, so the userData push that follows
        // entering is not missed.
        _pushes = GlobalEvents.GetEvent<StreamLuasrvMessage>().Subscribe(OnPushed, true);
        _connect = Service.Builder.SocketConnection(enter);
        // The outcome of the connection is only logged, and nothing else waits on it.
        _connect.AddStateChangedHandler(r => Logs.Add("GameSession: game server " + (r.Resolved ? "entered" : "refused"), r.Error, r.Resolved ? LoggerLevel.INFO : LoggerLevel.ERROR), AsyncRequestState.Finished);
        _connect.Start();
    }

    private static void OnPushed(TreeNode message)
    {
        // Every userData push publishes the tree, then UserInfoLoadedEvent, then shows the lobby;
        // a second push repeats all three steps.
        if (message.ExtractString("cmd") == "userData")
        {
            Logs.Add("GameSession: user data loaded", LoggerLevel.INFO);
            GlobalEvents.GetEvent<UserDataTreeLoadedEvent>().Publish(message.ExtractNodeSafe("data"));
            GlobalEvents.GetEvent<UserInfoLoadedEvent>().Publish();
            LobbyWindow.Show();
        }
        else if (message.ExtractString("cmd") == "userDataChanged")
        {
            // Changes go straight to UserDataMap, and no event is published for them here.
            UserDataMap.Instance.Change(message.ExtractNodeSafe("data"));
        }
    }
}
