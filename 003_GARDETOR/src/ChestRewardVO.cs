/// <summary>
/// One reward of an opened chest: an item gained (Value is the count), prolonged (Value is the
/// seconds added to the user's copy) or refunded (the user had it; its DestroyCost is paid back).
/// </summary>
public class ChestRewardVO
{
    public enum Types
    {
        ItemGained,
        ItemProlonged,
        ItemRefunded
    }

    public ChestRewardVO(Items item, int value, Types type)
    {
        Item = item;
        Value = value;
        Type = type;
    }

    public ChestRewardVO(int itemId, int value, Types type) : this(ContentMap.Instance.itemsStorage.GetObjectByKey(itemId), value, type)
    {
    }

    public Items Item { get; private set; }
    public int Value { get; private set; }
    public Types Type { get; private set; }
}
