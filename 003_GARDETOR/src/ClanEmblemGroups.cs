/// <summary>
/// A group of clan emblems, held as plain record fields.
/// </summary>
public class ClanEmblemGroups
{
    public int id;
    public int order;
    public string title;
    public bool required;
    public int colorForGroup;
    public int defaultEmblem;
}
