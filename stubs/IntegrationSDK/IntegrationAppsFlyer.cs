// Stand-in for the AppsFlyer analytics SDK wrapper: records each call (see RecordingIntegration).
public class IntegrationAppsFlyer : RecordingIntegration
{
    public override string Name()
    {
        return "appsflyer";
    }

    public void SendPayment(string currency, float price)
    {
        Record($"SendPayment {currency} {price}");
    }

    public void SendTutorialFinished()
    {
        Record($"SendTutorialFinished");
    }
}
