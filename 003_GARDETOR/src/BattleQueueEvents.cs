using PrideRen.EventModel;

// Events of the battle queue and the battle client, which are not part of this repo; the battle
// connect timings (FightConnectionWatcher) listen to them.

public class SetQueueArgs
{
}

/// <summary>
/// The player pressed the battle button and was put in a queue.
/// </summary>
public class SetQueueEvent : CompositeEvent<SetQueueArgs> {}

/// <summary>
/// The battle server to connect to has been found.
/// </summary>
public class FightConnectInfoEvent : CompositeEvent {}

public class LeaveQueueEvent : CompositeEvent {}

public class FightLoaded : CompositeEvent {}

/// <summary>
/// The player left the battle room.
/// </summary>
public class LeaveRoomEvent : CompositeEvent {}
