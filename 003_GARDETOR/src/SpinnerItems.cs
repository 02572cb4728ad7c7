/// <summary>
/// One entry of a spinner, linked to it by spinnerId and to an item by itemId.
/// </summary>
public class SpinnerItems
{
    public int id;
    public string title;
    public int amount;
    public int spinnerId;
    public int itemId;
    public string itemAttrs;
    public int order;
    public string slotBg;
    public bool isParts;
}
