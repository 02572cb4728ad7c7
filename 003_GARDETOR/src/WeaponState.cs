/// <summary>
/// Weapon states numbered 0 to 4; there is no Empty member, so OpenAndEquiped is the zero default.
/// </summary>
public enum WeaponState
{
    OpenAndEquiped,
    OpenAndHold,
    Open,
    ClosedEarlyUnlock,
    ClosedLongUnlock,
}
