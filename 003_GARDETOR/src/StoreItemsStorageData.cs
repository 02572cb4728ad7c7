/// <summary>
/// The store's items, also found by the item they sell and by the store item they are grouped
/// under.
/// </summary>
public class StoreItemsStorageData : ContentStorage<StoreItems>
{
    public readonly MultiIndex<int, StoreItems> itemIdIndex;
    public readonly MultiIndex<int, StoreItems> groupItemIndex;

    public StoreItemsStorageData()
    {
        itemIdIndex = AddIndex(new MultiIndex<int, StoreItems>(item => item.itemId));
        groupItemIndex = AddIndex(new MultiIndex<int, StoreItems>(item => item.groupItemId));
    }
}
