using System.Collections.Generic;
using PrideRen.EventModel;

/// <summary>
/// The older shop's view of the store: offers by store group and upgrade line, and which items are
/// new to the user ("unlocked": offered to them now and not yet looked at). The items looked at are
/// kept in the user's custom data.
/// </summary>
public class StoreItemsController
{
    private const string ViewedKey = "viewedItems";

    private static readonly StoreItemsController _instance = new StoreItemsController();

    private HashSet<int> _viewed;
    private bool _viewedChanged;

    private StoreItemsController()
    {
        GlobalEvents.GetEvent<UserInfoLoadedEvent>().Subscribe(() => _viewed = null, true);
    }

    public static StoreItemsController Get
    {
        get { return _instance; }
    }

    private HashSet<int> Viewed
    {
        get
        {
            if (_viewed == null)
            {
                _viewed = new HashSet<int>();
                foreach (string id in (CustomDataController.Get.GetValue(ViewedKey) ?? string.Empty).Split(','))
                {
                    int itemId;
                    if (int.TryParse(id, out itemId))
                    {
                        _viewed.Add(itemId);
                    }
                }
            }
            return _viewed;
        }
    }

    public StoreItems GetStoreItem(int storeItemId)
    {
        return ContentMap.Instance.storeItemsStorage.GetObjectByKey(storeItemId);
    }

    public List<StoreItems> GetAllStoreItemsByStoreGroup(int storeGroupId)
    {
        return ContentMap.Instance.storeItemsStorage.GetObjects().FindAll(storeItem => storeItem.storeGroupId == storeGroupId);
    }

    public StoreItems GetValidStoreItemByItemId(int itemId)
    {
        return StoreItemsControllerNeo.Get.GetValidStoreItemByItemId(itemId);
    }

    /// <summary>
    /// The offer that upgrades the item; null without one.
    /// </summary>
    public StoreItems GetUpgradeStoreItem(int itemId)
    {
        return ContentMap.Instance.storeItemsStorage.GetObjects().Find(storeItem => storeItem.upgradeForItemId == itemId);
    }

    /// <summary>
    /// What the shop shows for an item: its upgrade once the user holds it, else its own offer.
    /// </summary>
    public StoreItems GetProperItemToShowInShop(int itemId)
    {
        StoreItems upgrade = GetUpgradeStoreItem(itemId);
        return upgrade != null && UserItemsController.Get.HasUserItem(itemId) ? upgrade : GetValidStoreItemByItemId(itemId);
    }

    public List<int> GetUnlockedItems()
    {
        var unlocked = new List<int>();
        foreach (StoreItems storeItem in ContentMap.Instance.storeItemsStorage.GetObjects())
        {
            if (!unlocked.Contains(storeItem.itemId) && IsUnlocked(storeItem.itemId))
            {
                unlocked.Add(storeItem.itemId);
            }
        }
        return unlocked;
    }

    public bool IsUnlocked(int itemId)
    {
        return !Viewed.Contains(itemId) && GetValidStoreItemByItemId(itemId) != null;
    }

    /// <summary>
    /// Whether the upgrade of the item is offered and new to the user.
    /// </summary>
    public bool IsGradeUnlocked(int itemId)
    {
        StoreItems upgrade = GetUpgradeStoreItem(itemId);
        return upgrade != null && StoreItemsControllerNeo.IsValid(upgrade) && IsUnlocked(upgrade.itemId);
    }

    /// <summary>
    /// Notes the item as looked at (UnlockedItemsEvent); sendNow stores the items looked at at once.
    /// </summary>
    public void RemoveFromUnlocked(int itemId, bool sendNow)
    {
        if (Viewed.Add(itemId))
        {
            _viewedChanged = true;
            GlobalEvents.GetEvent<UnlockedItemsEvent>().Publish();
        }
        if (sendNow)
        {
            SendViewedItems();
        }
    }

    public void SendViewedItems()
    {
        if (_viewedChanged)
        {
            _viewedChanged = false;
            CustomDataController.Get.SetValue(ViewedKey, string.Join(",", Viewed));
        }
    }
}

public class UnlockedItemsEvent : CompositeEvent
{
}
