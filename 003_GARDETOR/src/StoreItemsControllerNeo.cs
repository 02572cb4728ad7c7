using System.Collections.Generic;

/// <summary>
/// The store's offers that the user may buy now: not hidden, visible and with their buy condition
/// holding.
/// </summary>
public class StoreItemsControllerNeo
{
    private static readonly StoreItemsControllerNeo _instance = new StoreItemsControllerNeo();

    public static StoreItemsControllerNeo Get
    {
        get { return _instance; }
    }

    public static bool IsValid(StoreItems storeItem)
    {
        return !storeItem.hidden && storeItem.CheckVisibleCond() && ElmenexHelpers.IsConditionValid(storeItem.buyCondition);
    }

    /// <summary>
    /// The first valid offer of the item; null without one.
    /// </summary>
    public StoreItems GetValidStoreItemByItemId(int itemId)
    {
        List<StoreItems> offers = ContentMap.Instance.storeItemsStorage.itemIdIndex.Search(itemId);
        return offers == null ? null : offers.Find(IsValid);
    }

    /// <summary>
    /// The valid offers of items that go in the slot.
    /// </summary>
    public List<StoreItems> GetValidStoreItemsBySlot(int slotId)
    {
        return ContentMap.Instance.storeItemsStorage.GetObjects().FindAll(storeItem =>
        {
            Items item = ContentMap.Instance.itemsStorage.GetObjectByKey(storeItem.itemId);
            return item != null && item.slotId == slotId && IsValid(storeItem);
        });
    }
}
