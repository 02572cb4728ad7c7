using PrideRen.EventModel;

// Events of the battle client and the screen loader, which are not part of this repo; the battle
// tutorial steps (TutorialStepsWatcher) listen to them.

public class KilledArgs
{
    public int sourceId;
    public int destId;
}

public class KilledEvent : CompositeEvent<KilledArgs> {}

public enum ScreenID
{
    Lobby,
    Battle
}

public class ScreenLoadedArgs
{
    public ScreenID screenId;
}

public class ScreenLoaded : CompositeEvent<ScreenLoadedArgs> {}

/// <summary>
/// Payload: the member id of the fight member that respawned.
/// </summary>
public class MemberRespawnedEvent : CompositeEvent<int> {}
