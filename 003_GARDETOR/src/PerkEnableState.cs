/// <summary>
/// Perk availability; NotExist is -1, so Enabled is the zero default.
/// </summary>
public enum PerkEnableState
{
    NotExist = -1,
    Enabled,
    ExistOnItem,
    LockedByLevel,
    LockedOtherPerk
}
