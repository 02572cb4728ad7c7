/// <summary>
/// Insignia filter choices: normal, rare and unique, numbered 0 to 2.
/// </summary>
public enum InsigniasFilteringType
{
    Normal,
    Rare,
    Unique
}
