/*
 * Builds the Facebook metric service: a ServiceWithListeners whose listeners pass events to the
 * Facebook integration. Most events go out under their MetricName with the event's
 * ConvertToDictionary output and its timestamp. Level ups and tutorial completion are renamed to
 * fb_mobile event names with fixed parameter keys, and purchases use the dedicated purchase call.
 */
using System.Collections.Generic;

namespace Metrics
{
    public class FacebookServiceBuilder
    {
        private readonly IntegrationFacebook _facebook;

        public FacebookServiceBuilder(IntegrationFacebook facebook)
        {
            _facebook = facebook;
        }

        public MetricService Build()
        {
            var service = new ServiceWithListeners(_facebook);

            // Only the one-argument LogAppEvent overload fits Action<T>, so these method-group
            // listeners send the event's own name and dictionary.
            service.RegisterListener(new GenericEventListener<SDKInit>(LogAppEvent));

            service.RegisterListener(new GenericEventListener<Levelup>(msg =>
            {
                var wrapper = new Dictionary<string, object>();
                // Only the level is sent, and the event's other fields are not converted.
                wrapper["fb_level"] = msg.Level;

                LogAppEvent("fb_mobile_level_achieved", wrapper, msg.Timestamp);
            }));

            service.RegisterListener(new GenericEventListener<Purchase>(msg =>
            {
                // The purchase call gets price and currency directly and the full event dictionary
                // as extra parameters.
                _facebook.LogPurchase(msg.Price, msg.Currency, msg.ConvertToDictionary());
            }));

            service.RegisterListener(new GenericEventListener<FirstLoadingStart>(LogAppEvent));
            service.RegisterListener(new GenericEventListener<DBProfileCreated>(LogAppEvent));
            service.RegisterListener(new GenericEventListener<FirstLoadingFinished>(LogAppEvent));
            service.RegisterListener(new GenericEventListener<StartLoading>(LogAppEvent));
            service.RegisterListener(new GenericEventListener<FinishLoading>(LogAppEvent));
            service.RegisterListener(new GenericEventListener<StartGame>(LogAppEvent));

            service.RegisterListener(new GenericEventListener<TutorialFinish>(msg =>
            {
                // Completion is always reported as successful, and the event's own fields are not
                // read.
                var wrapper = new Dictionary<string, object>()
                {
                    ["fb_success"] = true
                };
                
                LogAppEvent("fb_mobile_tutorial_completion", wrapper, msg.Timestamp);
            }));

            service.RegisterListener(new GenericEventListener<BankHUDExit>(LogAppEvent));
            service.RegisterListener(new GenericEventListener<MiniBankHUDExit>(LogAppEvent));

            return service;
        }

        private void LogAppEvent(MetricEvent msg)
        {
            _facebook.LogAppEvent(msg.MetricName, msg.ConvertToDictionary(), msg.Timestamp);
        }

        /// <summary>
        /// Sends a name and parameters chosen by the caller in place of the event's own, while
        /// keeping the event's timestamp.
        /// </summary>
        private void LogAppEvent(string name, Dictionary<string, object> parameters, long timestamp)
        {
            _facebook.LogAppEvent(name, parameters, timestamp);
        }
    }
}
