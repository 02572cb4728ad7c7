/// <summary>
/// Plain data fields: an id and a title.
/// </summary>
public class MapAdvice
{
    public int id;
    public string title;
}
