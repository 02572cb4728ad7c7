/// <summary>
/// A store group record; ShopWindow passes its tab number as a store group id.
/// </summary>
public class StoreGroups
{
    public int id;
    public string title;
    public string spriteName;
    public int order;
    public bool cheat;
    public bool eventGroup;
}
