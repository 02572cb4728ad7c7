/// <summary>
/// Item states, numbered 0 to 4, from Empty through the open and closed-unlock variants.
/// </summary>
public enum ItemsState
{
    Empty,
    OpenAndEquiped,
    Open,
    ClosedEarlyUnlock,
    ClosedLongUnlock,
}
