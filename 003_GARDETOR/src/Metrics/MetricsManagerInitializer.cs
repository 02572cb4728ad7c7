/*
 * Sets up the metrics manager at startup. It first registers a base event adapter over the
 * integration hub. Then, for each of the Facebook, DevToDev and AppsFlyer integrations the hub
 * returns, it builds and registers that integration's service, logging a warning for any that is
 * missing. Start is called last, after all registration.
 */
namespace Metrics
{
    public class MetricsManagerInitializer
    {
        public static void InitializeManager(IntegrationHub hub)
        {
            var manager = MetricsManager.Get;

            manager.RegisterAdapter(new BaseMetricsEventAdapter(hub));

            var facebookIntegration = hub.GetIntegration<IntegrationFacebook>();
            // A null result means the hub has no such integration, so its service is skipped and
            // the remaining integrations are still handled.
            if (facebookIntegration != null)
            {
                var facebookBuilder = new FacebookServiceBuilder(facebookIntegration);
                var facebookService = facebookBuilder.Build();
                manager.RegisterService(facebookService);
            }
            else
                Logs.Add("FB integrations isn't work", LoggerLevel.WARNING);
            
            var d2dIntegration = hub.GetIntegration<IntegrationDevToDev>();
            if (d2dIntegration != null)
            {
                var d2dServiceBuilder = new D2DServiceBuilder(d2dIntegration);
                var d2dService = d2dServiceBuilder.Build();
                manager.RegisterService(d2dService);
            }
            else
                Logs.Add("D2D integrations isn't work", LoggerLevel.WARNING);
            
            var afIntegration = hub.GetIntegration<IntegrationAppsFlyer>();
            if (afIntegration != null)
            {
                var afServiceBuilder = new AppsFlyerServiceBuilder(afIntegration);
                var afService = afServiceBuilder.Build();
                manager.RegisterService(afService);
            }
            else
                Logs.Add("AF integrations isn't work", LoggerLevel.WARNING);

            manager.Start();
        }
    }
}
