/// <summary>
/// Describes a bot action's state, as sent to analytics (IBotDataSender).
/// </summary>
public class BotDataContainer
{
}
