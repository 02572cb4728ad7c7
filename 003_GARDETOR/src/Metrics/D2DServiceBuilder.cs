/*
 * Builds the DevToDev metric service by registering one listener per metric event type on a
 * ServiceWithListeners that wraps the integration. A few events map to dedicated calls: level up,
 * real payment, and tutorial start, step and finish. The rest become custom events named after the
 * event's MetricName and stamped with its Timestamp, sent either bare through LogMetricName or
 * with a parameter wrapper through LogAppEvent. Two helper methods build the shared field sets for
 * video adverts and asset downloads, so every event in one family sends the same base keys. Build
 * only registers listeners; nothing is sent until the returned service is subscribed and fired.
 */
namespace Metrics
{
    public class D2DServiceBuilder
    {
        /// <summary>
        /// Every listener built here calls this integration, and the service checks its enabled and
        /// initialized state.
        /// </summary>
        private readonly IntegrationDevToDev _d2d;

        public D2DServiceBuilder(IntegrationDevToDev d2D)
        {
            _d2d = d2D;
        }

        /// <summary>
        /// Each call creates a new service with its own listener instances, all closing over the
        /// same _d2d integration.
        /// </summary>
        public MetricService Build()
        {
            var d2dService = new ServiceWithListeners(_d2d);
            
            d2dService.RegisterListener(new GenericEventListener<SDKInit>(msg =>
            {
                // Session parameters go under snake_case keys, and LogAppEvent takes the event
                // name from MetricName.
                var wrapper = new CustomEventParamsWrapper();
                wrapper.Add("app_version", msg.AppVersion);
                wrapper.Add("sdk_name", msg.SdkName);
                wrapper.Add("sdk_version", msg.SdkVersion);
                LogAppEvent(msg, wrapper);
            }));
            
            // Events handled by LogMetricName are sent with their name and timestamp only, with no
            // parameters.
            d2dService.RegisterListener(new GenericEventListener<InstallCustom>(LogMetricName));
            d2dService.RegisterListener(new GenericEventListener<AppLaunchCustom>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                // The session number is sent under the key count, so the third launch sends count
                // = 3.
                wrapper.Add("count", msg.SessionNumber);
                LogAppEvent(msg, wrapper);
            }));

            // Level ups skip custom events and go through the integration's dedicated level-up
            // call with the new level.
            d2dService.RegisterListener(new GenericEventListener<Levelup>(msg => { _d2d.LevelUp(msg.Level); }));
            
            d2dService.RegisterListener(new GenericEventListener<Purchase>(msg =>
            {
                // Arguments go in the order order id, price, product id, currency, which differs
                // from the AppsFlyer purchase call (currency, price).
                _d2d.RealPayment(msg.OrderId, msg.Price, msg.ProductId, msg.Currency);
            }));

            d2dService.RegisterListener(new GenericEventListener<FirstLoadingStart>(LogMetricName));
            d2dService.RegisterListener(new GenericEventListener<DBProfileCreated>(LogMetricName));
            d2dService.RegisterListener(new GenericEventListener<FirstLoadingFinished>(LogMetricName));
            d2dService.RegisterListener(new GenericEventListener<StartLoading>(LogMetricName));
            d2dService.RegisterListener(new GenericEventListener<FinishLoading>(LogMetricName));
            d2dService.RegisterListener(new GenericEventListener<StartGame>(LogMetricName));
            
            // Tutorial start, steps and finish use dedicated calls, and only the step carries a
            // value, its StepNumber.
            d2dService.RegisterListener(new GenericEventListener<TutorialStart>(msg => { _d2d.TutorialStart(); }));
            d2dService.RegisterListener(new GenericEventListener<TutorialStep>(msg =>
            {
                _d2d.TutorialStep(msg.StepNumber);
            }));
            d2dService.RegisterListener(new GenericEventListener<TutorialFinish>(msg => { _d2d.TutorialFinish(); }));

            d2dService.RegisterListener(new GenericEventListener<BankHUDExit>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                // Result and BankType are sent as their ToString text, not as raw values.
                wrapper.Add("result", msg.Result.ToString());
                wrapper.Add("bank_type", msg.BankType.ToString());
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<MiniBankHUDExit>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                wrapper.Add("result", msg.Result.ToString());
                // Amount is added as is, while Result is still turned into a string.
                wrapper.Add("amount", msg.Amount);
                LogAppEvent(msg, wrapper);
            }));

            d2dService.RegisterListener(new GenericEventListener<VideoAdvertCancel>(msg =>
            {
                // All four video advert events take the same base keys from VideoParamsToWrapper,
                // and only the finish event adds fields on top.
                var wrapper = VideoParamsToWrapper(msg.Parameters);
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<VideoAdvertFinish>(msg =>
            {
                var wrapper = VideoParamsToWrapper(msg.Parameters);
                // The reward keys are added after the shared ones, so the finish payload is the
                // seven base keys plus these three.
                wrapper.Add("reward_item", msg.RewardItem);
                wrapper.Add("reward_value", msg.RewardValue);
                wrapper.Add("reward_sub_item", msg.RewardSubItem);
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<VideoAdvertOpenWindow>(msg =>
            {
                var wrapper = VideoParamsToWrapper(msg.Parameters);
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<VideoAdvertStart>(msg =>
            {
                var wrapper = VideoParamsToWrapper(msg.Parameters);
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<BigTSyncLagMetric>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                wrapper.Add("time", msg.Time);
                LogAppEvent(msg, wrapper);
            }));

            d2dService.RegisterListener(new GenericEventListener<CrossPromoViewed>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                // The Label is sent under the key type, not label.
                wrapper.Add("type", msg.Label);
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<GameRated>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                wrapper.Add("liked", msg.Like);
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<TimeSynchronized>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                wrapper.Add("time", msg.Time);
                LogAppEvent(msg, wrapper);
            }));
            
            // Datagram use and video hub opening carry no parameters, while the watched event adds
            // the video id.
            d2dService.RegisterListener(new GenericEventListener<UsedDatagram>(LogMetricName));
            
            d2dService.RegisterListener(new GenericEventListener<VideoHubOpen>(LogMetricName));
            d2dService.RegisterListener(new GenericEventListener<VideoHubWatched>(msg =>
            {
                var wrapper = new CustomEventParamsWrapper();
                wrapper.Add("videoId", msg.VideoId);
                LogAppEvent(msg, wrapper);
            }));

            // Asset download start and finish share their keys from
            // AssetsDownloadingParamsToWrapper, and the finish event adds time_spent.
            d2dService.RegisterListener(new GenericEventListener<AssetsDownloadStart>(msg =>
            {
                var wrapper = AssetsDownloadingParamsToWrapper(msg.Parameters);
                LogAppEvent(msg, wrapper);
            }));
            
            d2dService.RegisterListener(new GenericEventListener<AssetsDownloadFinish>(msg =>
            {
                var wrapper = AssetsDownloadingParamsToWrapper(msg.Parameters);
                wrapper.Add("time_spent", msg.TimeSpent);
                
                LogAppEvent(msg, wrapper);
            }));

            return d2dService;
        }

        /// <summary>
        /// Sends the custom event with the time carried in the event, not the time of sending, so
        /// events queued until initialization keep their own Timestamp.
        /// </summary>
        private void LogAppEvent(MetricEvent msg, CustomEventParamsWrapper parameters)
        {
            _d2d.CustomEvent(msg.MetricName, parameters, msg.Timestamp);
        }

        /// <summary>
        /// Each call builds a fresh wrapper, so callers can add keys without affecting other
        /// events. AlreadyShown becomes 1 or 0, so true gives advertAlreadyShown = 1.
        /// </summary>
        private CustomEventParamsWrapper VideoParamsToWrapper(VideoAdvertBaseParameters parameters)
        {
            var wrapper = new CustomEventParamsWrapper();
            wrapper.Add("advertAlreadyShown", parameters.AlreadyShown ? 1 : 0);
            wrapper.Add("country", parameters.Country);
            wrapper.Add("lang", parameters.Lang);
            wrapper.Add("advert_type", parameters.AdvertType);
            wrapper.Add("level", parameters.PlayerLevel);
            wrapper.Add("version", parameters.Version);
            wrapper.Add("video_hud", parameters.VideoHud);
            
            return wrapper;
        }

        /// <summary>
        /// AssetsTypeValue and DownloadingTypeValue are sent as ToString text, while
        /// ConnectionTypeValue and Size are added as they are.
        /// </summary>
        private CustomEventParamsWrapper AssetsDownloadingParamsToWrapper(AssetsDownloadingParameters parameters)
        {
            var wrapper = new CustomEventParamsWrapper();
            wrapper.Add("assets_type", parameters.AssetsTypeValue.ToString());
            wrapper.Add("connection", parameters.ConnectionTypeValue);
            wrapper.Add("size", parameters.Size);
            wrapper.Add("type", parameters.DownloadingTypeValue.ToString());

            return wrapper;
        }

        /// <summary>
        /// Uses the CustomEvent overload that takes no parameter wrapper, sending only the name and
        /// timestamp.
        /// </summary>
        private void LogMetricName(MetricEvent msg)
        {
            _d2d.CustomEvent(msg.MetricName, msg.Timestamp);
        }
    }
}
