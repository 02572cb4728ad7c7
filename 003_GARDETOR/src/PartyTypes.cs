/// <summary>
/// A party type's record: member limit, sort order, queue and test flags, title, picture and texts.
/// </summary>
public class PartyTypes
{
    public int id;
    public int order;
    public int maxMembers;
    public bool allowQueue;
    public bool test;
    public string title;
    public string pictureAsset;
    public string description;
    public string buttonText;
}
