/*
 * Arsenal panel that lists one customization kind's items, grouped by quality, and applies,
 * previews or removes them on click. OnOpen builds one ArsenalInteractiveData per quality, drops
 * empty tiers, and loads the rest into the interactive list. Weapon skins come from the current
 * weapon's skin table; other kinds come from NTVArsenalWindow's meta content. All wrappers share a
 * fresh object pool. Clicks go to per-kind handlers, or unequip the item on reset; then the
 * selection is redrawn across every wrapper and ParameterChanged is raised. A timer throttles
 * clicks, and user, weapon and slot changes rebuild the panel by closing and reopening it.
 */
using System;
using System.Collections.Generic;
using PrideRen.EventModel;
using UnityEngine;

public class ArsenalVisualPanelBox : ArsenalVisualPanelBase<ArsenalVisualPanelData>
{
    /// <summary>
    /// Starts with an empty handler so FireParameterChanged never invokes null.
    /// </summary>
    public override event Action<ArsenalVisualPanelData> ParameterChanged = a => { };

    [SerializeField]
    private ArsenalInteractiveList _interactableList;

    [SerializeField]
    private CustomizationChestWidget _lineWidget;

    private ObjectPool _objectPool;
    private ArsenalInteractiveItem _currentSelection;
    private ArsenalVisualPanelData _parameters;
    private SimpleTimer _timer = new SimpleTimer();

    /// <summary>
    /// Masks and BodySkins use the same handler type, as separate instances. Any kind missing here
    /// makes GetInteractiveHandler throw.
    /// </summary>
    private readonly Dictionary<ArsenalKind, IInteractiveItemHandler> _itemHandlers = new Dictionary<ArsenalKind, IInteractiveItemHandler>
                                                                                       {
                                                                                           { ArsenalKind.Masks, new InteractiveItemBodySkinAndMaskHandler() },
                                                                                           { ArsenalKind.Insignia, new InteractiveItemInsigniaHandler() },
                                                                                           { ArsenalKind.WeaponSkins, new InteractiveItemWeaponSkinHandler() },
                                                                                           { ArsenalKind.BodySkins, new InteractiveItemBodySkinAndMaskHandler() },
                                                                                       };

    /// <summary>
    /// Set true on each open and cleared by the first wrapper that loads, so only one wrapper hosts
    /// the reset button.
    /// </summary>
    public bool FirstCategory { get; set; }

    public INotificationHub NotificationHub { get; set; }

    /// <summary>
    /// Value passed to UpdateContentWrapperCallback on open, if a callback is set.
    /// </summary>
    private int _contentWrapperIndex = 1;
    /// <summary>
    /// Seconds after a click during which further clicks are ignored; _ableToClickButton is false
    /// for that span.
    /// </summary>
    private float _buttonClickDelay = 0.5f;
    private bool _ableToClickButton = true;

    public Action<int> UpdateContentWrapperCallback { get; set; }

    /// <summary>
    /// FirstCategory must be set and the pool created before InitInteractableList, because
    /// GetKindContent captures _objectPool and wrappers read the flag through the panel. The timer
    /// handler added here is removed in OnClose.
    /// </summary>
    public override void OnOpen(ArsenalVisualPanelData parameters)
    {
        FirstCategory = true;
        _parameters = parameters;
        base.OnOpen(parameters);
        InitSubscriptions();
        InitObjectPool();
        InitInteractableList(parameters);
        InitContentWrapper();
        InitLineWidget(parameters);
        _timer.Fired += OnTimerFired;
    }

    private void InitLineWidget(ArsenalVisualPanelData parameters)
    {
        // With no work item given, falls back to the first meta item of the kind, or null if there
        // are none.
        MetaItem workItem = _parameters.WorkItem;
        if (workItem == null)
        {
            List<MetaItem> metaItems = MetaItemVisualContentUtility.GetMetaItemsFromKind(_parameters.Kind);
            workItem = metaItems.Count > 0 ? metaItems[0] : null;
        }
        
        _lineWidget.Init();
        
        // Raises ParameterChanged with the chosen work item rather than the one passed in.
        ArsenalVisualPanelData panelData = new ArsenalVisualPanelData(parameters.Category, parameters.Kind, workItem);
        FireParameterChanged(panelData);
    }

    private void OnTimerFired()
    {
        _ableToClickButton = true;
    }

    private void Update()
    {
        // Drives the click-throttle timer with the frame delta.
        _timer.Update(Time.deltaTime);
    }

    private IInteractiveItemHandler GetInteractiveHandler(ArsenalInteractiveItem item)
    {
        ArsenalKind kind = MetaItemVisualContentUtility.GetKindByItemVisualKind(item.Item.Kind);
        IInteractiveItemHandler handler = null;

        // Throws for any kind without an entry in _itemHandlers.
        if (_itemHandlers.TryGetValue(kind, out handler))
        {
            return handler;
        }

        throw new Exception(string.Format("Can't find item handler for {0} item kind.", kind));
    }

    private void InitContentWrapper()
    {
        if (UpdateContentWrapperCallback != null)
        {
            UpdateContentWrapperCallback(_contentWrapperIndex);
        }
    }

    private void InitObjectPool()
    {
        _objectPool = new ObjectPool();
    }

    private void InitInteractableList(ArsenalVisualPanelData parameters)
    {
        _interactableList.Alocate();
        _interactableList.ItemClicked += OnItemClicked;
        _interactableList.DragStarted += OnDragStarted;
        // Holds one entry per quality, including empty ones, until GetFilteredContent removes
        // them.
        List<ArsenalInteractiveData> interactableContent = GetInteractableContent(parameters);

        List<ArsenalInteractiveData> filteredContent = GetFilteredContent(interactableContent);
        _interactableList.Reload(filteredContent);
    }

    private List<ArsenalInteractiveData> GetFilteredContent(List<ArsenalInteractiveData> content)
    {
        // Filters the list in place, so tiers with no items get no wrapper. For example, 5
        // qualities with 2 empty leave 3 wrappers.
        content.RemoveAll(data => data.Content.Count == 0);
        return content;
    }

    private void OnDragStarted()
    {
        NTVTooltipManager.HideTooltip("NTVActionContextTooltip");
    }

    private void OnItemClicked(ArsenalInteractiveItem item, bool reset)
    {
        // Drops clicks during the delay window set at the end of the previous accepted click.
        if (!_ableToClickButton)
        {
            return;
        }

        // Every wrapper listens for this event and shows its reset button only when reset is true.
        GlobalEvents.GetEvent<CustomizableItemChosenEvent>().Publish(reset);

        if (!reset)
        {
            var handler = GetInteractiveHandler(item);
            handler.ApplyOnClick(item);
        }
        else
        {
            NTVTooltipManager.HideTooltip("NTVActionContextTooltip");
            // Clears the hero previews before unequipping.
            GlobalEvents.GetEvent<LobbyHeroPreviewItemEvent>().Publish((MetaItem)null);
            GlobalEvents.GetEvent<LobbyHeroPreviewWeaponSkinEvent>().Publish((ItemSkins)null);
            // Uses the kind of the item the wrapper sent, which is the first item of that tier.
            switch (item.Kind)
            {
                case ArsenalKind.Masks:
                    RemoveMaskButtonHandler();
                    break;
                case ArsenalKind.BodySkins:
                    RemoveBodySkinButtonHandler();
                    break;
                case ArsenalKind.WeaponSkins:
                    RemoveWeaponSkinButtonHandler();
                    break;
                case ArsenalKind.Insignia:
                    RemoveInsigniaButtonHandler();
                    break;
            }
        }

        // On reset, no item stays selected, so no ParameterChanged is raised.
        UpdateCurrentSelection(reset ? null : item, reset);

        // Re-enables clicks when the timer fires after _buttonClickDelay.
        _timer.FireAfter(_buttonClickDelay);
        _ableToClickButton = false;
    }

    /// <summary>
    /// Marks as selected every view across all wrappers whose id matches the chosen item. Its
    /// second flag is the item's ownership. All other views are cleared, and every view is cleared
    /// when item is null or reset is true.
    /// </summary>
    private void UpdateCurrentSelection(ArsenalInteractiveItem item, bool reset)
    {
        _currentSelection = item;

        foreach (var wrapperInstance in _interactableList.Wrappers)
        {
            var wrapper = wrapperInstance as ArsenalInteractiveWrapper;
            foreach (var itemInstance in wrapper.Items)
            {
                bool selected = false;
                if (item != null)
                {
                    int currSelctedId = GetArsenalItemId(item);
                    int itemID = GetArsenalItemId(itemInstance);
                    selected = (currSelctedId == itemID);
                }

                if (selected && !reset)
                {
                    itemInstance.SetSelection(true, itemInstance.Item.MetaItem.IsOwned);
                }
                else
                {
                    itemInstance.SetSelection(false, false);
                }
            }
        }

        if (_currentSelection != null)
        {
            FireParameterChanged(GetCurrentPanelData());
        }
    }

    private int GetArsenalItemId(ArsenalInteractiveItem item)
    {
        // Uses the item id when the meta item wraps an item; otherwise uses the id of the skin in
        // its skin context, as for weapon skins.
        return item.Item.MetaItem.Item != null ? item.Item.MetaItem.Item.id : item.Item.MetaItem.SkinContext.currentSkin.id;
    }

    private void FireParameterChanged(ArsenalVisualPanelData currentPanelParameter)
    {
        ParameterChanged(currentPanelParameter);
    }

    private List<ArsenalInteractiveData> GetInteractableContent(ArsenalVisualPanelData parameters)
    {
        List<ArsenalInteractiveData> content = new List<ArsenalInteractiveData>();
        // One ArsenalInteractiveData per quality, in the order GetAllQualities returns them.
        foreach (ItemQualities quality in ItemQualityUtility.GetAllQualities())
        {
            content.Add(GetKindContent(quality, parameters));
        }

        return content;
    }

    private ArsenalInteractiveData GetKindContent(ItemQualities quality, ArsenalVisualPanelData parameters)
    {
        ArsenalKind kind = MetaItemVisualContentUtility.GetKindByItemVisualKind(parameters.Kind);

        List<ArsenalMetaItem> content = null;
        // For non-weapon kinds, unowned items whose item is flagged hideNotOwned are dropped.
        if (kind != ArsenalKind.WeaponSkins)
        {
            content = GetCommonContent(quality, parameters);
            content.RemoveAll(item => (!item.MetaItem.IsOwned && item.MetaItem.Item.hideNotOwned));
        }
        else
        {
            content = GetUserSkinsContent(quality, parameters);
        }
        
        ArsenalInteractiveData interactiveData = new ArsenalInteractiveData(quality, content, _objectPool, this);
        return interactiveData;
    }

    private List<ArsenalMetaItem> GetUserSkinsContent(ItemQualities quality, ArsenalVisualPanelData parameters)
    {
        // The weapon is resolved from the items placed in "doll" and the current weapon slot. With
        // no weapon, the list stays empty.
        var userItems = UserItemsController.Get.GetMetaItemsByPlace("doll");
        MetaItem weaponMetaItem = UIEquipmentHero.GetWeaponMetaItem(WeaponsController.Get.CurrentWeaponSlotId, userItems);

        var itemSkinTable = ContentMap.Instance.itemSkins;

        List<ArsenalMetaItem> metaItems = new List<ArsenalMetaItem>();

        if (weaponMetaItem == null)
        {
            return metaItems;
        }
        
        foreach (var itemSkin in itemSkinTable.GetObjects())
        {
            // Skips skins hidden from the arsenal and skins of another quality.
            if (itemSkin.hideFromArsenal)
            {
                continue;
            }

            int currentQuality = quality.code;
            if (itemSkin.Quality.code != currentQuality)
            {
                continue;
            }

            int pieceId = itemSkin.skinItemPart;
            int fakeId = itemSkin.skinItemUse;
            int realId = itemSkin.id;
            
            int fakeCount = UserItemsController.Get.GetUserItemCount(fakeId, null);
            
            var fakeItem = ContentMap.Instance.itemsStorage.GetObjectByKey(fakeId);
            // A skin is listed if the weapon's user item already holds realId, or if the fakeId
            // item exists and its visibility condition passes.
            bool isAvailableSkin = (weaponMetaItem.UserItem != null && weaponMetaItem.UserItem.skins.ContainsKey(realId)) || (fakeItem != null && ElmenexHelpers.IsConditionValid(fakeItem.instVisibleCondition, null));
            
            if (!isAvailableSkin)
            {
                continue;
            }
            
            int pieceCount = UserItemsController.Get.GetUserItemCount(pieceId, null);
            int pieceCapacity = ContentMap.Instance.itemsStorage.GetObjectByKey(pieceId).convertAmount;

            // Builds a meta item that pairs the weapon with this skin. Its SkinContext is what
            // GetArsenalItemId reads.
            MetaItem currentMetaItem = new MetaItem(weaponMetaItem, itemSkin);
            currentMetaItem.SkinContext = new MetaItemSkinContext
                                          {
                                              currentItem = weaponMetaItem,
                                              currentSkin = itemSkin,
                                          };
            var hasNotification = NotificationHub.HasNotification(currentMetaItem);

            // Ids and counts are stored as named parameters on the entry for the item views to
            // read.
            var metaItem = new ArsenalMetaItem(currentMetaItem, parameters.Category, parameters.Kind, hasNotification);
            metaItem.SetParameter(ArsenalMetaItem.RealKey, realId);
            metaItem.SetParameter(ArsenalMetaItem.FakeKey, fakeId);
            metaItem.SetParameter(ArsenalMetaItem.PieceKey, pieceId);
            metaItem.SetParameter(ArsenalMetaItem.RealSkinKey, currentMetaItem);
            metaItem.SetParameter(ArsenalMetaItem.FakeCountKey, fakeCount);
            metaItem.SetParameter(ArsenalMetaItem.PieceCountKey, pieceCount);
            metaItem.SetParameter(ArsenalMetaItem.PieceCapacityKey, pieceCapacity);

            metaItems.Add(metaItem);
        }

        return metaItems;
    }

    private List<ArsenalMetaItem> GetCommonContent(ItemQualities quality, ArsenalVisualPanelData parameters)
    {
        List<ArsenalMetaItem> content = new List<ArsenalMetaItem>();
        // Takes all meta content for the panel parameters and keeps entries whose quality matches.
        // Entries that are not ArsenalMetaItem become null through the as cast.
        List<IMetaContentData> metaContent = NTVArsenalWindow.GetMetaContent(parameters, NotificationHub);
        foreach (IMetaContentData metaContentItem in metaContent)
        {
            var currentQuality = GetQualityFromMetaContent(metaContentItem);
            if (ItemQualityUtility.CompareItemQualities(currentQuality, quality))
            {
                content.Add(metaContentItem as ArsenalMetaItem);
            }
        }

        return content;
    }

    private ItemQualities GetQualityFromMetaContent(IMetaContentData metaContent)
    {
        // Reads quality from the MetaItem stored under MetaItemKey.
        MetaItem metaItem = metaContent.GetParameter<MetaItem>(ArsenalMetaItem.MetaItemKey);
        ItemQualities quality = metaItem.Quality;
        return quality;
    }

    /// <summary>
    /// Paired with DeinitSubscriptions in OnClose, so each open adds exactly one handler per event.
    /// </summary>
    private void InitSubscriptions()
    {
        LazyContent.Get.LazyVisualContent.UserAttrChanged.Subscribe(OnUserAttrChanged);
        LazyContent.Get.LazyVisualContent.WeaponSlotChanged.Subscribe(OnWeaponSlotChanged);
        LazyContent.Get.LazyVisualContent.WeaponChanged.Subscribe(OnWeaponChanged);
    }

    private void DeinitSubscriptions()
    {
        LazyContent.Get.LazyVisualContent.UserAttrChanged.Unsubscribe(OnUserAttrChanged);
        LazyContent.Get.LazyVisualContent.WeaponSlotChanged.Unsubscribe(OnWeaponSlotChanged);
        LazyContent.Get.LazyVisualContent.WeaponChanged.Unsubscribe(OnWeaponChanged);
    }

    private void OnWeaponChanged(MetaItem newWeaponMetaItem)
    {
        // Rebuilds only while the arsenal window is visible. Changes made while it is hidden are
        // picked up on the next open.
        if (NTVArsenalWindow.IsVisible())
        {
            UpdateContent();
        }
    }
    
    /// <summary>
    /// A full rebuild: it disposes the pool, recycles wrappers, drops the selection, then repeats
    /// OnOpen with the last parameters.
    /// </summary>
    private void UpdateContent()
    {
        OnClose();
        OnOpen(_parameters);
    }

    private void OnUserAttrChanged(UserData args)
    {
        if (NTVArsenalWindow.IsVisible())
        {
            UpdateContent();
        }
    }

    private void OnWeaponSlotChanged(bool state)
    {
        if (NTVArsenalWindow.IsVisible())
        {
            UpdateContent();
        }
    }

    public override void OnClose()
    {
        // Teardown runs only after an open; the timer and tooltip cleanup below run either way.
        if (IsInited)
        {
            DeinitSubscriptions();
            _interactableList.Dealocate();
            _interactableList.ItemClicked -= OnItemClicked;
            _interactableList.DragStarted -= OnDragStarted;
            // Disposed after the list is deallocated, since the list's wrappers recycle views into
            // this pool.
            _objectPool.Dispose();
            if (_currentSelection != null)
            {
                var handler = GetInteractiveHandler(_currentSelection);
                // If the handler does not keep the selection applied on close, both hero previews
                // are cleared.
                if (!handler.ApplyOnClose(_currentSelection))
                {
                    GlobalEvents.GetEvent<LobbyHeroPreviewItemEvent>().Publish((MetaItem)null);
                    GlobalEvents.GetEvent<LobbyHeroPreviewWeaponSkinEvent>().Publish((ItemSkins)null);
                }
            }

            _currentSelection = null;
            _lineWidget.Deinit();
        }

        _timer.Fired -= OnTimerFired;
        NTVTooltipManager.HideTooltip("NTVActionContextTooltip");
        base.OnClose();
    }

    private ArsenalVisualPanelData GetCurrentPanelData()
    {
        // Describes the current selection; callers ensure it is not null.
        return new ArsenalVisualPanelData(_currentSelection.Item.Category, _currentSelection.Item.Kind, _currentSelection.Item.MetaItem);
    }

    private void RemoveMaskButtonHandler()
    {
        UserItemsController.Get.UnequipItemBySlot(262144);
    }

    private void RemoveBodySkinButtonHandler()
    {
        UserItemsController.Get.UnequipItemBySlot(8192);
    }

    private void RemoveWeaponSkinButtonHandler()
    {
        var userItems = UserItemsController.Get.GetMetaItemsByPlace("doll");
        MetaItem weaponMetaItem = UIEquipmentHero.GetWeaponMetaItem(WeaponsController.Get.CurrentWeaponSlotId, userItems);

        // Looks up the weapon's current skin. If none is found, nothing is replaced.
        var itemSkin = ContentMap.Instance.itemSkins.GetObjectByKey(weaponMetaItem.UserItem.skinId);
        if (itemSkin == null)
        {
            return;
        }

        MetaItem currentMetaItem = new MetaItem(weaponMetaItem, itemSkin);
        currentMetaItem.SkinContext = 
            new MetaItemSkinContext
                {
                        currentItem = weaponMetaItem,
                        currentSkin = itemSkin,
                };

        // The skin meta item is built the same way as in GetUserSkinsContent before
        // ReplaceStandard is called on it.
        currentMetaItem.ReplaceStandard();
    }

    private void RemoveInsigniaButtonHandler()
    {
        UserItemsController.Get.UnequipItemBySlot(2048);
    }
}
