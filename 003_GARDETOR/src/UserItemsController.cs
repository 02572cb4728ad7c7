using System.Collections.Generic;

/// <summary>
/// The user's items (UserDataMap's storage) by template, place and slot, and the requests that
/// move them: an item's place counts say how many lie in the "bag" and how many are worn on the
/// "doll". The server's answer comes back as a change of the user's data.
/// </summary>
public class UserItemsController
{
    public const string Bag = "bag";
    public const string Doll = "doll";

    private static readonly UserItemsController _instance = new UserItemsController();

    public static UserItemsController Get
    {
        get { return _instance; }
    }

    private static UserItemsStorage Storage
    {
        get { return UserDataMap.Instance.userItemsStorage; }
    }

    public UserItemData GetUserItemData(string id)
    {
        return Storage.GetObjectByKey(id);
    }

    /// <summary>
    /// The user's items of the template; an empty list when there are none.
    /// </summary>
    public List<UserItemData> GetUserItemDataList(int itemTplId)
    {
        return Storage.itemTplIdIndexMult.Search(itemTplId) ?? new List<UserItemData>();
    }

    public UserItemData GetUserItemDataByItemId(int itemTplId)
    {
        return Storage.itemTplIdIndex.Search(itemTplId);
    }

    public UserItemData GetUserItemForShop(int itemTplId)
    {
        return GetUserItemDataByItemId(itemTplId);
    }

    /// <summary>
    /// How many of the template the user holds in the place; in all places for an empty place.
    /// </summary>
    public int GetUserItemCount(int itemTplId, string place = null)
    {
        int count = 0;
        foreach (UserItemData item in GetUserItemDataList(itemTplId))
        {
            int inPlace;
            count += string.IsNullOrEmpty(place) ? item.GetCount() : item.place != null && item.place.TryGetValue(place, out inPlace) ? inPlace : 0;
        }
        return count;
    }

    public double GetExpireTimeByItemId(int itemTplId)
    {
        UserItemData item = GetUserItemDataByItemId(itemTplId);
        return item == null ? 0 : item.expireTime;
    }

    public bool HasUserItem(int itemTplId)
    {
        return GetUserItemCount(itemTplId, null) > 0;
    }

    public bool HasUserItemInBag(int itemTplId)
    {
        return GetUserItemCount(itemTplId, Bag) > 0;
    }

    public bool HasUserItemEquipped(int itemTplId)
    {
        return GetUserItemCount(itemTplId, Doll) > 0;
    }

    /// <summary>
    /// The template if the user wears it, else 0.
    /// </summary>
    public int CheckWearItem(int itemTplId)
    {
        return HasUserItemEquipped(itemTplId) ? itemTplId : 0;
    }

    public List<MetaItem> GetMetaItemsByPlace(string place)
    {
        var result = new List<MetaItem>();
        foreach (UserItemData item in Storage.GetObjects())
        {
            int inPlace;
            if (item.place != null && item.place.TryGetValue(place, out inPlace) && inPlace > 0)
            {
                result.Add(new MetaItem(item));
            }
        }
        return result;
    }

    /// <summary>
    /// The item of the slot that the user wears, or else one in the bag; null without one.
    /// </summary>
    public UserItemData GetCurrentUserItemBySlot(int slotId)
    {
        UserItemData inBag = null;
        foreach (UserItemData item in Storage.GetObjects())
        {
            if (item.Item == null || item.Item.slotId != slotId)
            {
                continue;
            }
            if (HasUserItemEquipped(item.itemTplId))
            {
                return item;
            }
            inBag = inBag ?? item;
        }
        return inBag;
    }

    /// <summary>
    /// Whether a store item may join a shop list of store item ids: one of an upgrade line (items
    /// with the same default item) is listed once.
    /// </summary>
    public bool FilterItems(List<int> storeItemIds, StoreItems storeItem)
    {
        if (storeItem.defaultItemId <= 0)
        {
            return true;
        }
        foreach (int storeItemId in storeItemIds)
        {
            StoreItems listed = ContentMap.Instance.storeItemsStorage.GetObjectByKey(storeItemId);
            if (listed != null && listed.defaultItemId == storeItem.defaultItemId)
            {
                return false;
            }
        }
        return true;
    }

    public void EquipItem(UserItemData item)
    {
        Move(item, Bag, Doll);
    }

    /// <summary>
    /// Takes off what the user wears in the slots of the mask.
    /// </summary>
    public void UnequipItemBySlot(int slotMask)
    {
        foreach (MetaItem worn in GetMetaItemsByPlace(Doll))
        {
            if (worn.Item != null && (worn.Item.slotId & slotMask) != 0)
            {
                Move(worn.UserItem, Doll, Bag);
            }
        }
    }

    public void ClearUserItemBySlotId(int slotId)
    {
        UnequipItemBySlot(slotId);
    }

    private static void Move(UserItemData item, string from, string to)
    {
        new ReplaceItemLuasrvCommand { itemId = item.id, from = from, to = to, cnt = 1 }.PrepareAndSend();
    }
}
