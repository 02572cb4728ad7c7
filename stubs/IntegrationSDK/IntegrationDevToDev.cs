// Stand-in for the devtodev analytics SDK wrapper: records each call (see RecordingIntegration).
public class IntegrationDevToDev : RecordingIntegration
{
    public override string Name()
    {
        return "devtodev";
    }

    public void CustomEvent(string name, CustomEventParamsWrapper parameters, long timestamp)
    {
        Record($"CustomEvent {name} {Format(parameters.Params)} {timestamp}");
    }

    public void CustomEvent(string name, long timestamp)
    {
        Record($"CustomEvent {name} {timestamp}");
    }

    public void LevelUp(int level)
    {
        Record($"LevelUp {level}");
    }

    public void RealPayment(string orderId, float price, string productId, string currency)
    {
        Record($"RealPayment {orderId} {price} {productId} {currency}");
    }

    public void TutorialStart()
    {
        Record($"TutorialStart");
    }

    public void TutorialStep(int step)
    {
        Record($"TutorialStep {step}");
    }

    public void TutorialFinish()
    {
        Record($"TutorialFinish");
    }
}
