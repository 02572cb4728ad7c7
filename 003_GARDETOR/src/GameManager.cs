/*
 * Boots the game from the first scene's Awake. Logging comes first, then the dispatcher, the
 * serializers, the subscriptions that load the content, user data and custom data on their tree
 * events, the controllers and the rewarded video service. After these come the analytics
 * integrations, the resource system and, when an authUrl argument is given, a GameSession. Update
 * pumps the dispatcher each frame, which runs the tasks posted to it such as GameSession's request
 * callbacks, then publishes MainUpdate. On quit the resource system shuts down and the session
 * stops, and OnDestroy stops chat, game events and metrics and disposes logging.
 */
using System.Collections.Generic;
using System.IO;
using evbenia.UI;
using PrideRen.EventModelUtils;
using GARDETOR.GOB.Ads.RewardedVideo;
using GARDETOR.GOB.Logging;
using GARDETOR.GOB.Utilities.IoC;
using PrideRen.Threading;
using PrideRen.Threading.Dispatching;
using PrideRen.ResourceSystem;
using PrideRen.Utils;
using Metrics;
using UnityEngine;

/// <summary>
/// The game's start: the MonoBehaviour of the first scene. Awake sets the game's parts going in the
/// order they need each other.
/// </summary>
public partial class GameManager : MonoBehaviour
{
    public static readonly bool IS_DEBUG = Debug.isDebugBuild;

    public static GameManager Get { get; private set; }

    public IntegrationHub Integrations { get; private set; }

    /// <summary>
    /// The local player's object while in a fight.
    /// </summary>
    public GameObject selfPlayerGO;

    private BoomLogger _loggingModule;
    private IDispatcher _dispatcher;
    private GameSession _session;
    private FightConnectionWatcher _fightConnectionWatcher = new FightConnectionWatcher();

    private void Awake()
    {
        // Get is set before anything else, so code run during Awake can already reach
        // GameManager.Get.
        Get = this;
        DontDestroyOnLoad(gameObject);

        _loggingModule = new BoomLogger();
        _loggingModule.Init();
        Logs.Add("GameManager: logging started", LoggerLevel.SYSTEM);

        _dispatcher = Dispatcher.Current;
        GARDETOR.GOB.Codegen.ValueObjectSerializer.Refresh();
        // These handlers are subscribed before the session starts at the end of Awake, so they are
        // in place before the session publishes the trees.
        PrideRen.EventModel.GlobalEvents.GetEvent<ContentTreeLoadedEvent>().Subscribe(ContentMap.Instance.Load, true);
        PrideRen.EventModel.GlobalEvents.GetEvent<UserDataTreeLoadedEvent>().Subscribe(UserDataMap.Instance.Load, true);
        GlobalChatController.Get.Init();
        MailController.Get.Init();
        PrideRen.EventModel.GlobalEvents.GetEvent<UserDataTreeLoadedEvent>().Subscribe(CustomDataController.Get.Load, true);
        RewardController.Get.Init();
        SaleBundlesController.Get.Init();
        Container.Instance.Resolve<RewardedVideoService>().Start();
        // The daily chest is set up again on every UserInfoLoadedEvent, not once.
        PrideRen.EventModel.GlobalEvents.GetEvent<UserInfoLoadedEvent>().Subscribe(DailyChestController.Get.Init, true);
        _fightConnectionWatcher.Initialize();
        new GameObject(typeof(AndroidNativePluginController).Name).AddComponent<AndroidNativePluginController>();

        Integrations = new IntegrationHub(new IntegrationFacebook(), new IntegrationDevToDev(), new IntegrationAppsFlyer());
        // The metrics manager receives the hub before any integration is initialized.
        MetricsManagerInitializer.InitializeManager(Integrations);
        foreach (var integration in Integrations.Integrations)
        {
            integration.Initialize();
        }
        GameEventsController.Get.Init();

        var settings = CommandLineCustomArgsReader.GetCustomArguments();
        string cacheFolder, bundlesUrl, manifestUrl;
        settings.TryGetValue("bundlesUrl", out bundlesUrl);
        // Without a cacheFolder argument the cache goes to persistentDataPath/FileCache, and
        // without a bundlesUrl argument the URL is an empty string.
        RSHelper.Init(settings.TryGetValue("cacheFolder", out cacheFolder) ? cacheFolder : Path.Combine(Application.persistentDataPath, "FileCache"), bundlesUrl ?? string.Empty);
        if (settings.TryGetValue("manifestUrl", out manifestUrl))
        {
            RSHelper.LoadManifest(manifestUrl);
        }

        string authUrl;
        // Without an authUrl argument no session is made: there is no sign-in and no tree is
        // published, and _session stays null, which is why OnApplicationQuit uses ?.
        if (settings.TryGetValue("authUrl", out authUrl))
        {
            // The language defaults to "en", the platform to "pc" and the resolution to
            // "1280x720".
            _session = new GameSession(authUrl, settings.GetValueOrDefault("lang", "en"), settings.GetValueOrDefault("platform", "pc"), settings.GetValueOrDefault("resolution", "1280x720"));
            _session.Start();
        }
    }

    private void Update()
    {
        _dispatcher.Update();
        OneSceneOnlyEvent<MainUpdate>.GlobalPublish();
    }

    /// <summary>Shows the next stashed window, if any may show now.</summary>
    public void TryShowWindowsQueue()
    {
        WindowManager.Get.TryShowQueue();
    }

    private void OnApplicationQuit()
    {
        RSHelper.Shutdown();
        _session?.Stop();
    }

    private void OnDestroy()
    {
        Logs.Add("GameManager: shutting down", LoggerLevel.SYSTEM);
        MetricsManager.Get.Clear();
        GlobalChatController.Get.Stop();
        GameEventsController.Get.Deinit();
        _loggingModule?.Dispose();
        // Awake overwrites Get unconditionally, so this check keeps an older instance that is
        // destroyed later from clearing a newer one's Get.
        if (Get == this)
        {
            Get = null;
        }
    }
}
