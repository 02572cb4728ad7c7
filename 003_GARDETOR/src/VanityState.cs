/// <summary>
/// Vanity item states with the same members and order as ItemsState, numbered 0 to 4.
/// </summary>
public enum VanityState
{
    Empty,
    OpenAndEquiped,
    Open,
    ClosedEarlyUnlock,
    ClosedLongUnlock,
}
