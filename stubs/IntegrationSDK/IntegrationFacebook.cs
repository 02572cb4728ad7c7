// Stand-in for the Facebook analytics SDK wrapper: records each call (see RecordingIntegration).
using System.Collections.Generic;

public class IntegrationFacebook : RecordingIntegration
{
    public override string Name()
    {
        return "facebook";
    }

    public void LogAppEvent(string name, Dictionary<string, object> parameters, long timestamp)
    {
        Record($"LogAppEvent {name} {Format(parameters)} {timestamp}");
    }

    public void LogPurchase(float price, string currency, Dictionary<string, object> parameters)
    {
        Record($"LogPurchase {price} {currency} {Format(parameters)}");
    }
}
