using PrideRen.EventModel;

/// <summary>
/// The current user's data has arrived from the game server and is stored.
/// </summary>
public class UserInfoLoadedEvent : CompositeEvent
{
}
