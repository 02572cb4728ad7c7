using PrideRen.EventModel;

/// <summary>
/// The user has signed out.
/// </summary>
public class LogoutEvent : CompositeEvent
{
}
