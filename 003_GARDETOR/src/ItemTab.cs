/// <summary>
/// The old shop's tabs, by index.
/// </summary>
public enum ItemTab
{
    Barrel,
    Spawn,
    Wing,
    Axe,
    Item,
    Module,
    DeathMask,
    EarnCoins
}
