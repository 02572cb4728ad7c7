// Stand-in for the VK SDK wrapper: records each call (see RecordingIntegration).
public class IntegrationVkSdk : RecordingIntegration
{
    public override string Name()
    {
        return "vk";
    }
}
