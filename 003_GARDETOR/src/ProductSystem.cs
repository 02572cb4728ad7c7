/// <summary>
/// Numbered arsenal categories and kinds; the kinds keep fixed, non-consecutive values.
/// </summary>
public enum ArsenalCategory
{
    Weapon = 0,
    Equipment = 1,
    Items = 2,
    Vanity = 3
}

public enum ArsenalKind
{
    Torso = 3,
    Masks = 12,
    BodySkins = 13,
    Insignia = 20,
    WeaponSkins = 21
}
