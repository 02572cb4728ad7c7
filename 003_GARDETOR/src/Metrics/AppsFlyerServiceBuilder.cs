/*
 * Builds the AppsFlyer metric service: a ServiceWithListeners over the given integration whose
 * listeners send Purchase as a payment with currency and price, and TutorialFinish as a
 * tutorial-finished call; this builder adds no listener for any other event.
 */
namespace Metrics
{
    public class AppsFlyerServiceBuilder
    {
        private readonly IntegrationAppsFlyer _af;

        public AppsFlyerServiceBuilder(IntegrationAppsFlyer af)
        {
            _af = af;
        }

        public MetricService Build()
        {
            var service = new ServiceWithListeners(_af);
            
            service.RegisterListener(new GenericEventListener<Purchase>(msg =>
            {
                _af.SendPayment(msg.Currency, msg.Price);
            }));
            
            service.RegisterListener(new GenericEventListener<TutorialFinish>(msg =>
            {
                _af.SendTutorialFinished();
            }));
            
            return service;
        }
    }
}
