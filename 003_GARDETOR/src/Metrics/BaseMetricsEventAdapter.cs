/*
 * Translates game-wide events into metric events and hands each one to OnMetricEventCreated,
 * inherited from GameEventsAdapter. Start creates the tutorial step watcher, subscribes a handler
 * to each of fourteen global events, then reports SDK initialisation and the launch sequence; Stop
 * removes those subscriptions and any pending SDK initialisation handlers. Handlers build a metric
 * object from the event arguments, sometimes filtering or converting values first. The launch
 * counter read from IntegrationSettingsController decides whether first-run events are sent as
 * well.
 */
#region

using PrideRen.EventModel;
using IntegrationSDK;
using evbenia.UI;

#endregion

namespace Metrics
{
    public class BaseMetricsEventAdapter : GameEventsAdapter
    {
        #region Static members

        /// <summary>
        /// Short names sent as sdk_name in SDKInit for the Facebook and DevToDev integrations.
        /// </summary>
        private const string FBKey = "fb";
        private const string D2DKey = "d2d";

        #endregion

        /// <summary>
        /// Supplies the integration list scanned once during Start.
        /// </summary>
        private readonly IntegrationHub _hub;
        private TutorialStepsWatcher _tutorialWatcher;
        /// <summary>
        /// Set only for an integration still uninitialised at Start, so Stop can detach its waiting
        /// handler.
        /// </summary>
        private IIntegration _fb;
        private IIntegration _d2d;

        public BaseMetricsEventAdapter(IntegrationHub hub)
        {
            _hub = hub;
        }

        #region Implementation of IGameEventsAdapter

        public override void Start()
        {
            // The watcher resumes at the saved tutorial step and later publishes the global
            // TutorialStep event that OnTutorialStep handles.
            _tutorialWatcher = new TutorialStepsWatcher();
            _tutorialWatcher.Initialize();

            GlobalEvents.GetEvent<LevelUpEvent>().Subscribe(OnLevelUp);
            GlobalEvents.GetEvent<GameServicesInAppPurchasedEvent>().Subscribe(OnInAppPurchased);
            GlobalEvents.GetEvent<UserCreatedEvent>().Subscribe(OnUserCreated);
            GlobalEvents.GetEvent<ShowedLobbyEvent>().Subscribe(OnShowedLobby);
            // global:: selects the top-level TutorialStep type rather than the
            // Metrics.TutorialStep metric event of the same name.
            GlobalEvents.GetEvent<global::TutorialStep>().Subscribe(OnTutorialStep);
            GlobalEvents.GetEvent<RewardedVideoEvent>().Subscribe(RewardVideoEventProcess);
            GlobalEvents.GetEvent<BigTSyncLagEvent>().Subscribe(OnBigTSyncLag);
            GlobalEvents.GetEvent<UsedDatagramEvent>().Subscribe(OnUsedDatagram);
            GlobalEvents.GetEvent<GameRatedEvent>().Subscribe(OnGameRated);
            GlobalEvents.GetEvent<TimeSynchronizedEvent>().Subscribe(OnTimeSynchronized);
            GlobalEvents.GetEvent<CrossPromoViewedEvent>().Subscribe(OnCrossPromoViewedEvent);
            GlobalEvents.GetEvent<VideoHubOpenEvent>().Subscribe(OnVideoHubOpen);
            GlobalEvents.GetEvent<VideoHubWatchedEvent>().Subscribe(OnVideoHubWatched);
            GlobalEvents.GetEvent<BundleLoadingEvent>().Subscribe(BundleLoadingEvent_Handler);

            // SDK events go out before launch events; an integration still initialising reports
            // later from its handler.
            AnalizeInitializedSDKs();
            AnalyzeStart();
        }

        /// <summary>
        /// Mirrors Start: this handler list must match the one there, or a handler keeps firing
        /// after Stop.
        /// </summary>
        public override void Stop()
        {
            GlobalEvents.GetEvent<LevelUpEvent>().Unsubscribe(OnLevelUp);
            GlobalEvents.GetEvent<GameServicesInAppPurchasedEvent>().Unsubscribe(OnInAppPurchased);
            GlobalEvents.GetEvent<UserCreatedEvent>().Unsubscribe(OnUserCreated);
            GlobalEvents.GetEvent<ShowedLobbyEvent>().Unsubscribe(OnShowedLobby);
            GlobalEvents.GetEvent<global::TutorialStep>().Unsubscribe(OnTutorialStep);
            GlobalEvents.GetEvent<RewardedVideoEvent>().Unsubscribe(RewardVideoEventProcess);
            GlobalEvents.GetEvent<BigTSyncLagEvent>().Unsubscribe(OnBigTSyncLag);
            GlobalEvents.GetEvent<UsedDatagramEvent>().Unsubscribe(OnUsedDatagram);
            GlobalEvents.GetEvent<GameRatedEvent>().Unsubscribe(OnGameRated);
            GlobalEvents.GetEvent<TimeSynchronizedEvent>().Unsubscribe(OnTimeSynchronized);
            GlobalEvents.GetEvent<CrossPromoViewedEvent>().Unsubscribe(OnCrossPromoViewedEvent);
            GlobalEvents.GetEvent<VideoHubOpenEvent>().Unsubscribe(OnVideoHubOpen);
            GlobalEvents.GetEvent<VideoHubWatchedEvent>().Unsubscribe(OnVideoHubWatched);
            GlobalEvents.GetEvent<BundleLoadingEvent>().Unsubscribe(BundleLoadingEvent_Handler);

            // Only integrations that were still initialising at Start were stored here with a
            // handler attached.
            if (_fb != null)
                _fb.InitializationChanged -= FBInitChanged_Handler;

            if (_d2d != null)
                _d2d.InitializationChanged -= D2DInitChanged_Handler;
        }

        #endregion

        #region Private members

        /// <summary>
        /// A CounterStart below 1 is treated as a first run, so install and first-loading events
        /// precede the per-launch ones. Example: counter 0 sends six events; counter 3 sends three,
        /// with AppLaunchCustom carrying 3.
        /// </summary>
        private void AnalyzeStart()
        {
            var startCounter = IntegrationSettingsController.Get.CounterStart;
            if (startCounter < 1)
            {
                OnMetricEventCreated(new Install());
                OnMetricEventCreated(new InstallCustom());
                OnMetricEventCreated(new FirstLoadingStart());
            }

            OnMetricEventCreated(new AppLaunch());
            OnMetricEventCreated(new AppLaunchCustom(startCounter));
            OnMetricEventCreated(new StartLoading());
        }

        /// <summary>
        /// For Facebook and DevToDev integrations, sends SDK_init at once if already initialised,
        /// otherwise stores the integration and waits for InitializationChanged. Other integration
        /// types are ignored.
        /// </summary>
        private void AnalizeInitializedSDKs()
        {
            foreach (var integration in _hub.Integrations)
                if (integration is IntegrationFacebook)
                {
                    if (integration.IsInitialized())
                    {
                        OnSDKInit(integration, FBKey);
                        // continue skips storing the integration, so no handler is attached to an
                        // SDK that is already up.
                        continue;
                    }

                    _fb = integration;
                    integration.InitializationChanged += FBInitChanged_Handler;
                }
                else if (integration is IntegrationDevToDev)
                {
                    if (integration.IsInitialized())
                    {
                        OnSDKInit(integration, D2DKey);
                        continue;
                    }

                    _d2d = integration;
                    integration.InitializationChanged += D2DInitChanged_Handler;
                }
        }

        /// <summary>
        /// Detaches itself on the first change, so SDK_init is sent at most once; if the change
        /// reports false, nothing is sent and no later change is watched.
        /// </summary>
        private void FBInitChanged_Handler(IIntegration integration, bool b)
        {
            integration.InitializationChanged -= FBInitChanged_Handler;
            if (b)
                OnSDKInit(integration, FBKey);
        }

        private void D2DInitChanged_Handler(IIntegration integration, bool b)
        {
            integration.InitializationChanged -= D2DInitChanged_Handler;
            if (b)
                OnSDKInit(integration, D2DKey);
        }

        /// <summary>
        /// The SDK version comes from the integration and the app version from the build
        /// parameters.
        /// </summary>
        private void OnSDKInit(IIntegration integration, string key)
        {
            OnMetricEventCreated(new SDKInit(key, integration.Version, GameBuildParams.Get.version));
        }

        /// <summary>
        /// Only base-level changes are reported, and one from old level 0 is skipped: 0 to 1 sends
        /// nothing, 4 to 5 sends Levelup(5).
        /// </summary>
        private void OnLevelUp(LevelUpArgs args)
        {
            if (args.levelType != UserLevelTypes.BASE_LEVEL || args.oldLevel == 0)
                return;

            var metricEvent = new Levelup(args.newLevel);
            OnMetricEventCreated(metricEvent);
        }

        private void OnInAppPurchased(GameServicesInAppPurchasedEvent.Args args)
        {
            var metricEvent = new Purchase(args.price, args.priceCurrencyCode, args.productId, args.orderId);
            OnMetricEventCreated(metricEvent);
        }

        /// <summary>
        /// The user string is not used; the metric has no fields.
        /// </summary>
        private void OnUserCreated(string user)
        {
            var metricEvent = new DBProfileCreated();
            OnMetricEventCreated(metricEvent);
        }

        /// <summary>
        /// Unsubscribes itself, so loading finish and game start are sent only for the first lobby
        /// shown after Start. The first-run test matches AnalyzeStart.
        /// </summary>
        private void OnShowedLobby()
        {
            GlobalEvents.GetEvent<ShowedLobbyEvent>().Unsubscribe(OnShowedLobby);
            var startCounter = IntegrationSettingsController.Get.CounterStart;
            if (startCounter < 1)
            {
                var evt = new FirstLoadingFinished();
                OnMetricEventCreated(evt);
            }

            OnMetricEventCreated(new FinishLoading());
            OnMetricEventCreated(new StartGame());
        }

        /// <summary>
        /// Only the three labels below map to metrics; any other label is ignored.
        /// </summary>
        private void OnTutorialStep(string stepLabel)
        {
            if (stepLabel == "start_tutorial_once")
            {
                OnMetricEventCreated(new TutorialStart());
                OnMetricEventCreated(new TutorialStartCustom());
            }
            else if (stepLabel == "finish_tutorial_quest" || stepLabel == "skip_tutorial_quest")
            {
                OnMetricEventCreated(new TutorialFinish());
            }
        }

        /// <summary>
        /// Maps each rewarded video stage to its metric, with parameters built once before the
        /// switch. If EventType matches no case, ev stays null and null is passed on.
        /// </summary>
        private void RewardVideoEventProcess(RewardedVideoEvent.Args args)
        {
            MetricEvent ev = null;
            var parameters = ConvertVideoAdvertParameters(args);
            switch (args.EventType)
            {
                case RewardedVideoEvent.EventType.VideoAdvertOpenWindow:
                    ev = new VideoAdvertOpenWindow(parameters);
                    break;
                case RewardedVideoEvent.EventType.VideoAdvertStart:
                    ev = new VideoAdvertStart(parameters);
                    break;
                case RewardedVideoEvent.EventType.VideoAdvertCancel:
                    ev = new VideoAdvertCancel(parameters);
                    break;
                case RewardedVideoEvent.EventType.VideoAdvertFinish:
                    // The finish metric always gets reward value 1 and an empty sub-item; only the
                    // reward item comes from the event.
                    ev = new VideoAdvertFinish(parameters, args.RewardItem, 1, string.Empty);
                    break;
            }

            OnMetricEventCreated(ev);
        }

        private void OnBigTSyncLag(double time)
        {
            OnMetricEventCreated(new BigTSyncLagMetric(time));
        }

        private void OnUsedDatagram()
        {
            OnMetricEventCreated(new UsedDatagram());
        }

        private void OnGameRated(bool liked)
        {
            OnMetricEventCreated(new GameRated(liked));
        }

        private void OnTimeSynchronized(double time)
        {
            OnMetricEventCreated(new TimeSynchronized(time));
        }

        private void OnCrossPromoViewedEvent(CrossPromoViewedEvent.Args args)
        {
            OnMetricEventCreated(new CrossPromoViewed(args.label));
        }

        private void OnVideoHubOpen()
        {
            OnMetricEventCreated(new VideoHubOpen());
        }

        private void OnVideoHubWatched(string videoId)
        {
            OnMetricEventCreated(new VideoHubWatched(videoId));
        }

        /// <summary>
        /// Handles only asset bundles. Start and Finish stages become the matching metrics; any
        /// other stage passes null on, as with rewarded video.
        /// </summary>
        private void BundleLoadingEvent_Handler(BundleLoadingArgs bundleLoadingArgs)
        {
            if (bundleLoadingArgs.Type != BundleLoadingArgs.Types.Assets)
            {
                return;
            }

            MetricEvent ev = null;
            var parameters = ConvertAssetsDownloadingParameters(bundleLoadingArgs);
            if (bundleLoadingArgs.Stage == BundleLoadingArgs.Stages.Start)
            {
                ev = new AssetsDownloadStart(parameters);
            }
            else if (bundleLoadingArgs.Stage == BundleLoadingArgs.Stages.Finish)
            {
                // The cast truncates toward zero: Time 2500 gives 2 and 999 gives 0.
                var timeSpent = (int)(bundleLoadingArgs.Time / 1000);
                ev = new AssetsDownloadFinish(parameters, timeSpent);
            }

            OnMetricEventCreated(ev);
        }

        #endregion

        #region Conver and prepare parameters

        /// <summary>
        /// AlreadyShown is true only when the numeric flag equals exactly 1; player level falls
        /// back to 0 when the current user is not valid.
        /// </summary>
        private VideoAdvertBaseParameters ConvertVideoAdvertParameters(RewardedVideoEvent.Args args)
        {
            VideoAdvertBaseParameters res = new VideoAdvertBaseParameters
            {
                AdvertType = args.AdvertType,
                AlreadyShown = args.AlreadyShown == 1,
                Country = args.Country,
                Lang = args.Lang,
                PlayerLevel = UserStorage.Get.CurrentUser.IsValidUser ? UserStorage.Get.CurrentUser.GetLevel() : 0,
                Version = GameBuildParams.Get.version,
                VideoHud = args.VideoCode
            };
            return res;
        }

        /// <summary>
        /// Assets type and downloading type are fixed to first_download and ondemand for every
        /// bundle; only size and the current connection name vary.
        /// </summary>
        private AssetsDownloadingParameters ConvertAssetsDownloadingParameters(BundleLoadingArgs args)
        {
            AssetsDownloadingParameters res = new AssetsDownloadingParameters()
            {
                AssetsTypeValue = AssetsDownloadingParameters.AssetsType.first_download,
                ConnectionTypeValue = ConnectionType.GetName(),
                Size = (int)args.Size,
                DownloadingTypeValue = AssetsDownloadingParameters.DownloadingType.ondemand
            };
            return res;
        }


        #endregion
    }
}
