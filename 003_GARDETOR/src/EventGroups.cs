/// <summary>
/// Plain content record of public fields, with no logic of its own.
/// </summary>
public class EventGroups
{
    public int id;
    public string title;
    public int minLevel;
    public int maxLevel;
    public string code;
}
