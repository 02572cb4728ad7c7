/*
 * Drives the shop's tabbed item list by mapping each tab index to a store group, building the list
 * of store ids shown for the active tab and handing it to the ShopItemsPicker. Init wires the tab
 * callbacks and subscribes to unlock and user-item events. It also starts a 0.2 s timer that
 * restores the tab saved in SharedSettings. When a user item is created or updated, the controller
 * may auto-equip it or mark the equipped item as selected in the picker. Close removes the unlock
 * subscription, Release removes the user-item subscriptions, and Close or OnDestroy cancel the
 * pending timer.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideRen.EventModel;
using PrideRen.Store.Events;

public class ShopItemsController : UIBaseController
{
    public List<AudioClip> TabAudioClips = new List<AudioClip>();
    public AudioClip shopTabSound;

    public static string SHOP_CURRENT_TAB = "shop_current_tab";

    /// <summary>
    /// Maps a tab index (key) to a store group id (value). Tab 6 maps to group 8 and tab 7 to group
    /// 9, so group 7 has no tab. Tab counts, tab content and GetClipBySlot all read this table.
    /// </summary>
    public static Dictionary<int, int> tabs = new Dictionary<int, int>()
    {
        { 0, 1 },        //Barrel     "Barrels" 
        { 1, 2 },        //Spawn      "Spawn"
        { 2, 3 },        //Wing       "Wings"
        { 3, 4 },        //Axe        "Axes"
        { 4, 5 },        //Item       "Items"
        { 5, 6 },        //Module     "Modules"
        { 6, 8 },        //DeathMask  "Kill effects" ,
        { 7, 9 }         //           "Earn coins"
        
    };

    /// <summary>
    /// Store groups whose list gets a leading ShopScrollItem.EMPTY_ID entry. Groups 3, 4 and 9 are
    /// not here, so those tabs offer no empty choice.
    /// </summary>
    public static HashSet<int> empty = new HashSet<int>()
    {
        1,  //Barrel     "Barrels"
        2,  //Spawn      "Spawn"
        5,  //Item       "Items"
        6,  //Module     "Modules"
        8   //DeathMask  "Kill effects"
    };


    public ShopItemsPicker itemsPicker;
    public UITabsContentController tabsController;

    public int currentTab
    {
        get { return _currentTab; }
    }

    /// <summary>
    /// -1 means no tab is active, and UpdateTabContent does nothing while it holds.
    /// </summary>
    private int _currentTab = -1;
    
    /// <summary>
    /// Handle for the delayed LoadCurrentTab. It is set to null after cancelling, so the null
    /// checks in Close and OnDestroy keep it from being cancelled twice.
    /// </summary>
    private vp_Timer.Handle _timerHandle = new vp_Timer.Handle();

    public override void Init() 
    {
        itemsPicker.Init();
        // On tab activation, the bottom panel slides only when no skin window is open. The int tab
        // is cast to ItemTab, so tab indices must line up with that enum's values.
        tabsController.onTabActive = tab =>
        {
            if (!evbenia.UI.WindowManager.Get.WindowOfTypeIsOpen(SkinWindow.windowType))
            {
                ShopWindow.Get.bottomPanelController.SlidePanel(false, false);
            }
            ShopWindow.Get.rightTooltipController.HideTooltip();
            ShopWindow.Get.leftTooltipController.HideTooltip();
            GameManager.Get.playerHero.ZoomIn((ItemTab) tab);
            GlobalEvents.GetEvent<ShopTabActivateEvent>().Publish(new ShopTabActivateArgs((ItemTab) tab));
        };

        // Content activation rebuilds the list, and SetTabContent also saves the tab.
        tabsController.onContentActive = tab =>
        {
            SetTabContent(tab);
        };

        tabsController.DisactiveAll();

        // Sets the initial counts before any UnlockedItemsEvent arrives.
        UpdateTabsUnlockedCount();
        
       GlobalEvents.GetEvent<UnlockedItemsEvent>().Subscribe(OnUnlockedItems);
        
        // чтобы сразу не перетирать "Новый" 
        vp_Timer.In(0.2f, ()=>{ LoadCurrentTab(); }, _timerHandle);

        // These two subscriptions are removed only in Release, not in Close.
        UserDataEventType.CreateUserItemData.Subscribe(OnItemNew);
        UserDataEventType.UpdateUserItemData.Subscribe(OnUserItemUpdate);
    }

    private void OnUserItemUpdate(UserItemData userItemData)
    {
        SelectItemIfWeared(userItemData);
    }
    
    /// <summary>
    /// Selects the item in the picker without processing the selection (processSelect false), and
    /// only when the item is currently equipped.
    /// </summary>
    private void SelectItemIfWeared(UserItemData userItemData)
    {
        if (UserItemsController.Get.HasUserItemEquipped(userItemData.itemTplId))
        {
            itemsPicker.SetSelected(userItemData.itemTplId, false);
        }
    }

    /// <summary>
    /// Refreshes the widget first so that an upgraded entry replaces its default in the list. Then
    /// the item is either auto-equipped or just selected if it is already worn.
    /// </summary>
    private void OnItemNew(UserItemData userItemData)
    {
        itemsPicker.UpdateWidgetByItemExpired(userItemData.itemTplId);
        if(!TryWearNewItem(userItemData))
        {
            SelectItemIfWeared(userItemData);
        }
    }

    /// <summary>
    /// Equips a newly received item only when it has a valid store entry and an item template, and
    /// its defaultItemId or upgradeForItemId is equipped. It must also not be equipped yet and must
    /// have a nonzero slotId. Returns true only when EquipItem was called.
    /// </summary>
    private bool TryWearNewItem(UserItemData userItemData)
    {
        int itemId = userItemData.itemTplId;
        StoreItems storeItem = StoreItemsController.Get.GetValidStoreItemByItemId(itemId);
        if(storeItem == null) return false;
        Items item = ItemsController.Get.GetItem(itemId);
        if(item == null) return false;
        if(UserItemsController.Get.HasUserItemEquipped(storeItem.defaultItemId) || 
            UserItemsController.Get.HasUserItemEquipped(storeItem.upgradeForItemId))
        {
            if (!UserItemsController.Get.HasUserItemEquipped(itemId) && item.slotId != 0)//с этим слотом другие правила
            {
                UserItemsController.Get.EquipItem(userItemData);
                return true;
            }
        }
        return false;
    }

    public override void Close()
    {
        if (_timerHandle != null)
        {
            _timerHandle.Cancel();
            _timerHandle = null;
        }
        GlobalEvents.GetEvent<UnlockedItemsEvent>().Unsubscribe(OnUnlockedItems);
    }

    private void OnUnlockedItems()
    {
        UpdateTabsUnlockedCount();
    }
    
    /// <summary>
    /// Update count of unlocked items on curtain tab and all others store items which it contains
    /// </summary>
    public void UpdateTabsUnlockedCount()
    {
        // Example: tab 0 reads group 1; if three of its store items have unlocked itemIds and one
        // of those is hidden, the tab shows 2.
        List<int> unlockedItems = StoreItemsController.Get.GetUnlockedItems();
        Dictionary<int, int> tabItemCount = new Dictionary<int, int>();

        foreach(var tab in tabs)
        {
            int storeGroup = tab.Value;
            int tabKey = tab.Key;
            List<StoreItems> items = StoreItemsController.Get.GetAllStoreItemsByStoreGroup(storeGroup);
            tabItemCount.Add(tabKey, 0);
            if(items != null)
            {
                for(int j = 0; j < items.Count; j++)
                {
                    if(unlockedItems.Contains(items[j].itemId) && !items[j].hidden)
                    {
                        tabItemCount[tabKey]++;
                    }
                }
            }
        }
        foreach(var tabItems in tabItemCount)
        {
            // tabsController.tabs must hold an entry for every key in tabs (0–7).
            UITab ui = tabsController.tabs[tabItems.Key];
            ui.SetCount(tabItems.Value);
        }
    }

    public void SetTabContent(int tab, int selectedItem = 0)
    {
        // The sound plays only when switching to another tab, not when the same tab is rebuilt.
        if (_currentTab != tab)
        {
            NGUITools.PlaySound(shopTabSound);
        }

        _currentTab = tab;
        SaveCurrentTab();
        
        // A tab outside 0–7 throws KeyNotFoundException here.
        int tabSlotId = tabs[tab];

        List<int> dataList = new List<int>();
        List<StoreItems> storeItems = StoreItemsController.Get.GetAllStoreItemsByStoreGroup(tabSlotId);

        // An empty group gets an empty list, with no EMPTY_ID entry even for groups listed in
        // empty.
        if (storeItems.Count == 0)
        {
            itemsPicker.SetData(dataList, tabSlotId);
            return;
        }

        int newSelectedItem = selectedItem;
        
        for (int i = 0; i < storeItems.Count; i++)
        {
            int itemId = storeItems[i].itemId;
            Items item = ItemsController.Get.GetItem(itemId);
            if (item == null)
            {
                continue;
            }
            
            StoreItems storeItem = storeItems[i];
            // Visible items pass through FilterItems. Hidden or condition-failing items appear
            // only when showIfPresence is set and the user has them in the bag or equipped. The
            // list stores store ids (id), not item ids.
            if (!storeItem.hidden && storeItem.CheckVisibleCond() &&  storeItem.CheckVisibleUpgradeCond())
            {
                if (UserItemsController.Get.FilterItems(dataList, storeItem))
                {
                    dataList.Add(storeItems[i].id);
                }
            }
            else if (storeItem.showIfPresence)
            {
                if (UserItemsController.Get.HasUserItemInBag(storeItem.itemId) || UserItemsController.Get.HasUserItemEquipped(storeItem.itemId))
                {
                    if (UserItemsController.Get.FilterItems(dataList, storeItem))
                    {
                        dataList.Add(storeItems[i].id);
                    }
                }
            }

            // Keeps the first positive value, which is the caller's selectedItem if it is above 0,
            // otherwise the first positive CheckWearItem result. This is checked for every item
            // with a template, including items not added to the list.
            newSelectedItem = newSelectedItem > 0 ? newSelectedItem : UserItemsController.Get.CheckWearItem(itemId);
        }
        
        // items self sort
        dataList.Sort((a, b) =>
        {
            // Sorts ascending by order, so GetStoreItem must resolve every id in the list.
            StoreItems itemA = StoreItemsController.Get.GetStoreItem(a);
            StoreItems itemB = StoreItemsController.Get.GetStoreItem(b);

            return itemA.order.CompareTo(itemB.order);
        });

        // Example: tab 0 (group 1) with nothing worn gives [EMPTY_ID, sorted ids…] with EMPTY_ID
        // selected. A negative newSelectedItem is not replaced.
        if (empty.Contains(tabSlotId))
        {
            dataList.Insert(0, ShopScrollItem.EMPTY_ID);
            if (newSelectedItem == 0)
            {
                newSelectedItem = ShopScrollItem.EMPTY_ID;
            }
        }

        itemsPicker.SetData(dataList, tabSlotId, newSelectedItem);
        itemsPicker.scrollView.Scroll(-0.01f);
    }

    /// <summary>
    /// Releases the widgets, then shows an empty list under slot 0.
    /// </summary>
    public void ClearTabContent()
    {
        itemsPicker.Release();
        itemsPicker.SetData(new List<int>(), 0);
    }

    /// <summary>
    /// selectedItem is an item id. A nonzero id rebuilds only if its valid store item belongs to
    /// the current tab's store group, while 0 always rebuilds.
    /// </summary>
    public void UpdateTabContent(int selectedItem = 0)
    {
        if (_currentTab != -1)
        {
            if (selectedItem != 0)
            {
                StoreItems item = StoreItemsController.Get.GetValidStoreItemByItemId(selectedItem);
                if (item == null || tabs[_currentTab] != item.storeGroupId) 
                {
                    return;
                }
            }
            SetTabContent(_currentTab, selectedItem);
            if (selectedItem > 0)
            {
                // The selection goes through the picker reached via ShopWindow's bottom panel,
                // with default processing.
                ShopWindow.Get.bottomPanelController.itemsController.itemsPicker.SetSelected(selectedItem);
            }
        }
    }

    public void UpdateItem(int itemId)
    {
        itemsPicker.UpdateWidgetByItem(itemId);
    }

    public void UpdateExpireedItem(int itemId)
    {
        itemsPicker.UpdateWidgetByItemExpired(itemId);
    }

    /// <summary>
    /// Tab 7 (group 9) is never saved, so it is not restored on reopen. -1 is saved, so
    /// ClearCurrentTab resets the stored value.
    /// </summary>
    private void SaveCurrentTab()
    {
        if (_currentTab > 6)
        {
            return;
        }
        
        SharedSettings.Set(SHOP_CURRENT_TAB, _currentTab);
    }

    private void LoadCurrentTab()
    {
        // When nothing is saved this falls back to -1, and no tab is activated.
        _currentTab = SharedSettings.Get(SHOP_CURRENT_TAB, -1);
        if (_currentTab != -1)
        {
            tabsController.Activate(_currentTab, false);
        }
    }

    public void ClearCurrentTab()
    {
        _currentTab = -1;
        SaveCurrentTab();
    }

    /// <summary>
    /// Reverse lookup from store group to tab index to clip. Example: slot 8 gives tab 6, which
    /// returns TabAudioClips[6]. It returns null if the group has no tab or the clip list is too
    /// short.
    /// </summary>
    public AudioClip GetClipBySlot(int slotId)
    {
        foreach (KeyValuePair<int, int> tab in tabs)
        {
            if (tab.Value == slotId)
            {
                int id = tab.Key;
                if (id >= 0 && id < TabAudioClips.Count)
                {
                    return TabAudioClips[id];
                }
                
                break;
            }
        }

        return null;
    }
    
    private void UpdatePromo()
    {
        // Refreshes the picker widget for each item id of every active event. Nothing happens when
        // the list is null or empty.
        List<Events> events = EventsController.Get.GetActiveEvents(false);
        if (events == null || events.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < events.Count; i++)
        {
            foreach (int evItem in events[i].items.DenseElements)
            {
                itemsPicker.UpdateWidgetByItem(evItem);
            }
        }
    }

    public void Release()
    {
        UserDataEventType.CreateUserItemData.Unsubscribe(OnItemNew);
        UserDataEventType.UpdateUserItemData.Unsubscribe(OnUserItemUpdate);
    }

    /// <summary>
    /// Only the timer is cancelled here, and the event subscriptions are left to Close and Release.
    /// </summary>
    void OnDestroy()
    {
        if (_timerHandle != null)
        {
            _timerHandle.Cancel();
            _timerHandle = null;
        }
    }
}
