/// <summary>
/// Pairs an id with a title.
/// </summary>
public class ItemClasses
{
    public int id;
    public string title;
}
