using PrideRen.EventModel;

/// <summary>
/// The pointer's look: over a link or normal.
/// </summary>
public class CursorChangedEvent : CompositeEvent<CursorState>
{
}

public enum CursorState
{
    Normal,
    Over,
}

/// <summary>
/// The launcher passed the game a follow link.
/// </summary>
public class LauncherFollowEvent : CompositeEvent<LauncherFollowArgs>
{
}

public class LauncherFollowArgs
{
}
