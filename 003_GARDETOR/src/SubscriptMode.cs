/// <summary>
/// Text script position: normal, subscript or superscript, numbered 0 to 2.
/// </summary>
public enum SubscriptMode
{
    Normal,
    Subscript,
    SuperScript
}
