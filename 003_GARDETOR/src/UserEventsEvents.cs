using PrideRen.EventModel;

// The user's events, buffs and quests changed.

/// <summary>
/// The user's events were loaded or changed (UserEventStorage).
/// </summary>
public class UpdateNewEvents : CompositeEvent
{
}

public class UserBuffListUpdatedEvent : CompositeEvent
{
}

/// <summary>
/// Payload: the id of the quest (user task) that changed.
/// </summary>
public class QuestUpdateEvent : CompositeEvent<int>
{
}
