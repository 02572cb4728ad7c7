/*
 * Drives one slot in the shop's scrolling item list. UpdateView resolves a store entry into item
 * data and the user's copy of it, then UpdateData rebuilds the visuals: tier badge, lock or
 * buyable tint, upgrade progress, consumable count, and an expiry countdown. The countdown runs on
 * a repeating vp_Timer held in _timerHandler. While it runs, the slot listens to the item-removal
 * event so an expiring item refreshes at once. Clicks, hovers and tooltip callbacks route through
 * ShopWindow's picker and tooltip controllers. Because several steps toggle the same widgets, the
 * last SetActive call on a widget wins, so call order inside UpdateData matters.
 */
using System;
using UnityEngine;
using System.Linq;
using evbenia;

public class ShopScrollItem : MonoBehaviour
{
    /// <summary>
    /// Marks a slot with no store entry. UpdateView stores it in _itemId, and OnClick and
    /// ProcessSelect branch on it to run the clear-slot path instead of selecting an item.
    /// </summary>
    public const int EMPTY_ID = -1;

    // === NGUI GameObjects  ===========================
    // Container
    public UIWidget container;
    
    // Bot Slot
    public UISprite itemBack;
    public UITexture itemIcon;
    public UITexture itemIconLock;
    public UIWidget itemSelected;
    public UISprite itemLock; // locked ?
    public UIWidget itemTir;
    public UISprite itemTirIcon;
    public UILabel itemTirLabel;    
    public UILabel itemCount; // for shop beltPlaceable
    public UISprite itemEmpty;
    
    public UIWidget timer;
    public UILabel time;
    public UISprite timeIcon;   
    public UISprite eventIcon;
    public UIWidget itemUnlocked;
    public Animation itemUnlockedAnimation;
    public UIWidget itemUnlockedGrade;
    public Animation itemUnlockedGradeAnimation;
    public UIProgressBar UpgradeProgress;
    public Animation UpgradeReadyAnimation;
    
    // Unlock Effect colors
    public Color unlockedEffectColorGreen = Color.green;
    public Color unlockedEffectColorBlue = Color.blue;
    public Color unlockedEffectColorGrey = Color.grey;
    // Upgrade progress anim
    public float upgradeProgressAnimationSpeed = 1.0f;
    
    // color for black background for lock icons
    public Color lockIconColor;
    
    // color for black backgrounds for back buttons (add to will needed)
    public Color lockBackColor;
    
    public Color unlockColor;
    
    // =================================================
    private int _shopTab;
    /// <summary>
    /// Resolved from _storeItemId in UpdateView. It supplies defaultItemId for CheckDefaultItem and
    /// OnItemNew.
    /// </summary>
    private StoreItems _storeItem;
    protected int _storeItemId;
    private int _itemId;
    private Items _itemData;
    /// <summary>
    /// The user's copy of the item, or null when not owned. Its expireTime drives the countdown,
    /// and OnTimerComplete nulls it before rebuilding.
    /// </summary>
    private UserItemData _userItemData;
    /// <summary>
    /// Gates OnTimer ticks, so a tick arriving after ResetView or OnDisable does nothing.
    /// </summary>
    private bool _isTimer = false;
    
    /// <summary>
    /// Shared by every schedule and cancel in this slot, so canceling it stops whatever countdown
    /// is currently running.
    /// </summary>
    private vp_Timer.Handle _timerHandler = new vp_Timer.Handle(); // timer handle
    // ===========================================================

    public int storeItemId { get { return _storeItemId; } }
    public int itemId { get { return _itemId; } }
    public Items itemData { get { return _itemData; } }

    /// <summary>
    /// Stops the ready animation and hides both unlock overlays, so a fresh slot shows no effects
    /// until CheckShowUnlocked decides.
    /// </summary>
    void Awake()
    {
        if (UpgradeReadyAnimation != null)
            UpgradeReadyAnimation.Stop();
        
        RSNGUITools.SetActive(itemUnlocked.gameObject, false);
        RSNGUITools.SetActive(itemUnlockedGrade.gameObject, false);
    }

    /// <summary>
    /// Stops the countdown and drops the event subscription so a hidden slot receives no ticks or
    /// removal callbacks.
    /// </summary>
    void OnDisable()
    {
        _isTimer = false;
        _timerHandler.Cancel();
        
        //Reset texture to release MS
        itemIcon.mainTexture = null;
        
        if (UserDataEventType.RemoveItemEvent.Contains(OnRemoveValidityItem))
            UserDataEventType.RemoveItemEvent.Unsubscribe(OnRemoveValidityItem);
    }


    /// <summary>
    /// Nulls the handle after canceling so the destroyed component keeps no reference to the timer.
    /// </summary>
    void OnDestroy()
    {
        if (this._timerHandler != null)
        {
            this._timerHandler.Cancel();
            this._timerHandler = null;
        }
    }

    /// <summary>
    /// Returns every widget to its neutral state and zeroes the ids. In UpdateView it runs after
    /// ResetData, so _itemId and _storeItemId end at 0 rather than EMPTY_ID until reassigned.
    /// </summary>
    public void ResetView()
    {
        _itemId = 0;
        _storeItemId = 0;
        _itemData = null;
        _userItemData = null;
        _isTimer = false;
        
        SetSelected(false);
        SetEmpty(false);
        SetConsumableState(false, false, false);
        SetLocked(false);
        SetUpgradeProgress(false);
        ResetUpgradeReadyAnimation();
        
        if (UserDataEventType.RemoveItemEvent.Contains(OnRemoveValidityItem))
            UserDataEventType.RemoveItemEvent.Unsubscribe(OnRemoveValidityItem);
    }
    
    /// <summary>
    /// Treats two items as the same when both belong to one positive defaultItemId group. For
    /// example, items 10 and 11 that both have defaultItemId 7 match. Otherwise it falls back to
    /// exact id equality.
    /// </summary>
    public bool CheckDefaultItem(int itemID)
    {
        var storeItemObj = StoreItemsController.Get.GetValidStoreItemByItemId(itemID);
        if(storeItemObj != null && _storeItem != null
            && storeItemObj.defaultItemId > 0 && _storeItem.defaultItemId > 0)
        {
            return (storeItemObj.defaultItemId == _storeItem.defaultItemId);
        }

        return (itemID == _itemId);
    }
    
    /// <summary>
    /// Clears cached data to EMPTY_ID and null. It touches no widgets; ResetView handles those.
    /// </summary>
    private void ResetData()
    {
        _itemId = ShopScrollItem.EMPTY_ID;
        _storeItemId = ShopScrollItem.EMPTY_ID;
        _shopTab = ShopScrollItem.EMPTY_ID;
        _storeItem = null;
        _itemData = null;
        _userItemData = null;
    }    
    
    /// <summary>
    /// Only a visible slot clears the item's unlocked mark, using the false flag; OnClick passes
    /// true.
    /// </summary>
    public void WasHidden(bool visible)
    {
        if (visible) // I assume it was newbie and was shown not by sshop's new indication
        {
            StoreItemsController.Get.RemoveFromUnlocked(this.itemId, false);
        }
    }

    /// <summary>
    /// Stop timer and show added time
    /// </summary>
    /// <param name="t">Added time.</param>
    public void SetAddingTime(int t)
    {
        // Canceled first so the next OnTimer tick cannot overwrite the "+" text. The countdown
        // resumes only when UpdateData schedules it again.
        _timerHandler.Cancel();

        this.time.text = "+" + Utils.TimeToString(t);
    }

    /// <summary>
    /// slotId is kept as _shopTab and picks the equipment branch in UpdateData and the slot that
    /// OnItemEmpty clears.
    /// </summary>
    public void UpdateView(int id, int slotId)
    {
        ResetData();
        ResetView();
        _storeItemId = id;
        _shopTab = slotId;
        
        // An empty slot shows only its empty marker and skips all lookups.
        if (id == EMPTY_ID)
        {
            _itemId = ShopScrollItem.EMPTY_ID;
            SetEmpty(true);
            return;
        }

        _storeItem = StoreItemsController.Get.GetStoreItem(_storeItemId);
        // If the store entry or item is missing, the slot stays reset with _itemId at 0, not
        // EMPTY_ID, so OnClick still takes the non-empty path.
        if (_storeItem == null)
            return;

        _itemData = ItemsController.Get.GetItem(_storeItem.itemId);       
        if (_itemData == null)
            return;

        _itemId = _itemData.id;
        _userItemData = UserItemsController.Get.GetUserItemForShop(_itemId);
  
        UpdateData();
        // Runs after UpdateData because ShowUnlocked overrides the tier badge and alpha that
        // UpdateData set.
        CheckShowUnlocked();
    }

    public void UpdateData()
    {
        if (_itemData == null)
            return;

        bool useHas = false;
        // Re-read on every call, so a purchase or expiry made elsewhere shows up on the next
        // refresh.
        _userItemData = UserItemsController.Get.GetUserItemForShop(_itemId);
        
        // A countdown is shown only for an owned item whose template has a validity or whose user
        // record carries an expire time.
        _isTimer = (_userItemData != null) && ((_itemData.validity > 0) || _userItemData.expireTime > 0);
        RSNGUITools.SetActive(this.timer.gameObject, _isTimer);        
        
        bool isEvent = false;
        // If the item appears in any active event's list, the timer row shows the event icon
        // instead of the clock icon.
        foreach (var e in EventsController.Get.GetActiveEvents())
        {
            foreach (object id in e.items.DenseElements)
            {
                if (_itemData.id == (int)id)
                {
                    isEvent = true;
                }
            }
        }
        
        if (isEvent)
        {
            RSNGUITools.SetActive(this.timeIcon.gameObject, false);
            RSNGUITools.SetActive(this.eventIcon.gameObject, true);
        }
        else
        {
            RSNGUITools.SetActive(this.timeIcon.gameObject, true);
            RSNGUITools.SetActive(this.eventIcon.gameObject, false);
        }
                
        if (_isTimer)
        {
            // A validity of 0 becomes int.MaxValue so the Min below never caps the remaining time.
            var validity = (_itemData.validity > 0) ? _itemData.validity : int.MaxValue;
            // The +1 adds a final tick at zero. For example, expireTime 1000 at server time 940
            // gives 61 ticks. With the first tick at delay 0 and one per second, OnTimer shows 60
            // down to 0, and the zero tick calls OnTimerComplete.
            var timeSpent = System.Math.Min(validity, System.Math.Max(0, _userItemData.expireTime - Utils.TimestampServer() + 1));
            vp_Timer.In(0.0f, () => { OnTimer(); }, (int)timeSpent, 1.0f, _timerHandler);
            
            // Subscribes only while a countdown exists, and guards with Contains so repeated
            // refreshes do not add duplicate handlers.
            if (!UserDataEventType.RemoveItemEvent.Contains(OnRemoveValidityItem))
                UserDataEventType.RemoveItemEvent.Subscribe(OnRemoveValidityItem);
        }
        else
        {
            if (UserDataEventType.RemoveItemEvent.Contains(OnRemoveValidityItem))
                UserDataEventType.RemoveItemEvent.Unsubscribe(OnRemoveValidityItem);
        }

        #region Instructions 

        //--- Background ---
        _itemData.SetupItemBackgroundIcon(itemBack);

        //--- Quality and tier ---
        if (_itemData.tir > 0)
        {
            // Visible now, but later steps may hide the tier again: SetConsumableState,
            // SetEquipmentState and ShowUnlocked all switch it off.
            RSNGUITools.SetActive(itemTir.gameObject, true);
            itemTirLabel.text = "" + _itemData.tir;
            _itemData.SetupItemTierIcon(itemTirIcon);
            itemTirLabel.color = _itemData.QualityColor;
        }
        else
        {
            RSNGUITools.SetActive(itemTir.gameObject, false);
        }
        
        //--- Icon ---
        bool hasItem = UserItemsController.Get.HasUserItem(_itemId);
        
        if (hasItem)
        {
            // Skips loading while the GameObject is inactive; an owned item keeps its previous
            // texture until a later refresh while active.
            if ((!string.IsNullOrEmpty(_itemData.pictureAssetName)) && (vp_Utility.IsActive(gameObject)))
            {
                ImageLoader.SetImage(itemIcon, _itemData.pictureAssetName, false);
            }

            container.alpha = 1;
            
            //--- Upgrade ---
            int curValue = 0, nextValue = 0;
            StoreItems storeUpgradeItem = StoreItemsController.Get.GetUpgradeStoreItem(_itemId);          
            // Progress is offered only when an upgrade entry exists, is visible, passes its buy
            // condition, and the owned item has no expiry.
            if (storeUpgradeItem != null && storeUpgradeItem.CheckVisibleCond() && ElmenexHelpers.IsConditionValid(storeUpgradeItem.buyCondition) && _userItemData != null && _userItemData.expireTime <= 0)
            {
                curValue = UserMoneyController.Get.GetDetailMoney(storeUpgradeItem.GetPriceType());
                nextValue = storeUpgradeItem.GetPrice();
            }
            
            // Shown only when both values are positive. For example, a balance of 150 against a
            // price of 300 gives 0.5, while 300 or more gives at least 1, the ready state.
            if (curValue > 0 && nextValue > 0)
            {
                // show upgrade progress bar
                SetUpgradeProgress(true, (float)curValue / (float)nextValue);
            }
        }
        else
        {            
            //--- Lock ---
            StoreItems storeItem = StoreItemsController.Get.GetStoreItem(_storeItemId);
            // A not-owned item is buyable when its store entry exists and its buy condition holds,
            // and that decides between the lock and the tint.
            useHas = (storeItem != null && ElmenexHelpers.IsConditionValid(storeItem.buyCondition));
            SetLocked(!useHas);
            
            //--- Color ---
            container.color = useHas ? unlockColor : lockBackColor;       
            // A buyable item is drawn with unlockColor at 0.4 alpha; a locked one uses
            // lockBackColor at full alpha.
            container.alpha = useHas ? 0.4f : 1f;
            
            //--- Icon ---
            if (!useHas && !string.IsNullOrEmpty(_itemData.pictureLockAssetName))
            {
                // The locked look swaps the background to a fixed sprite with white tint. The lock
                // texture loads only when pictureLockAssetName is set.
                itemBack.spriteName = "shop_items_item_black_bg";
                itemBack.color = Color.white;

                ImageLoader.SetImage(itemIconLock, _itemData.pictureLockAssetName, false);
            }
            else if (useHas && !string.IsNullOrEmpty(_itemData.pictureAssetName))
            {
                ImageLoader.SetImage(itemIcon, _itemData.pictureAssetName, false);
            }
        }
        
        // SetLocked(false) switches the tier on for every unlocked item, so a tier of 0 or less
        // must be hidden again here.
        if (_itemData.tir <= 0)
        {
            RSNGUITools.SetActive(itemTir.gameObject, false);
        }
        
        // Only these three tab values get equipment styling; other tabs keep the background chosen
        // above.
        switch (_shopTab)
        {
            case 5:
            case 6:
            case 8:
                SetEquipmentState(true, useHas, hasItem);
                break;                
        }
        
        if (_itemData.beltPlaceable)
        {
            // Placed before SetConsumableState, which decides whether this count widget is visible
            // at all.
            itemCount.text = "x" + UserItemsController.Get.GetUserItemCount(_itemId, string.Empty);

            SetConsumableState(true, useHas, hasItem);
        }
        #endregion
    }

    #region Timer

    /// <summary>
    /// Unlike UpdateData there is no +1, so the label shows the true remaining seconds, and
    /// reaching 0 ends the countdown.
    /// </summary>
    void OnTimer()
    {
        if (_isTimer && _userItemData != null && _userItemData.expireTime > 0)
        {
            var validity = (_itemData.validity > 0) ? _itemData.validity : int.MaxValue;
            var timeSpent = System.Math.Min(validity, System.Math.Max(0, _userItemData.expireTime - Utils.TimestampServer()));

            time.text = Utils.TimeToString((int)timeSpent);

            if (timeSpent < 1)
                OnTimerComplete();
        }
    }

    /// <summary>
    /// Nulling _userItemData first makes _isTimer false in UpdateData unless the controller returns
    /// a fresh record. If the right tooltip shows this item, it is reopened to reflect the new
    /// state.
    /// </summary>
    void OnTimerComplete()
    {
        _userItemData = null;
        
        UpdateData();
        
        var t = ShopWindow.Get.rightTooltipController;
        if (t.IsVisible && t.ItemId == _itemId)
        {
            t.ShowTooltip(_storeItemId);
        }
    }
    
    /// <summary>
    /// Refreshes only when the new item shares this slot's defaultItemId group.
    /// </summary>
    void OnItemNew(UserItemData userItemData)
    {
        var storeItem = StoreItemsController.Get.GetValidStoreItemByItemId(userItemData.itemTplId);
        if (storeItem != null && storeItem.defaultItemId == _storeItem.defaultItemId)
        {
            UpdateData();
        }
    }
    
    /// <summary>
    /// Any removal event triggers a full refresh, whichever item was removed.
    /// </summary>
    void OnRemoveValidityItem(ItemInfo item)
    {
        OnTimerComplete();
    }
    #endregion

    /// <summary>
    /// The highlight toggles alone unless processSlect is set; then tooltips and the fight button
    /// follow too.
    /// </summary>
    public void SetSelected(bool select, bool processSlect = false, bool byClick = false)
    {
        RSNGUITools.SetActive(itemSelected.gameObject, select);

        if (processSlect)    
            ProcessSelect(select, byClick);       
    }
	
	/// <summary>
	/// Hides by alpha instead of deactivating. Both bar widgets get the ready color at progress of
	/// 1 or more and the pending color below it, each read through Lang.Text.
	/// </summary>
	public void SetUpgradeProgress(bool enabled, float progress = 0.0f)
    {
        if(UpgradeProgress != null)
        {
            UpgradeProgress.alpha = enabled ? 1 : 0;

            if(enabled)
            {
                UpgradeProgress.value = progress;

                Color color;
                if(progress >= 1)
                {
                    color = NGUIText.ParseColor(Lang.Text("color.upgrade.ready", false, false, "00FF00"), 0);
                }
                else
                {
                    color = NGUIText.ParseColor(Lang.Text("color.upgrade.pending", false, false, "FFFFFF"), 0);
                }

                if(UpgradeProgress.backgroundWidget != null)
                {
                    UpgradeProgress.backgroundWidget.color = color;
                }
                
                if(UpgradeProgress.foregroundWidget != null)
                {
                    UpgradeProgress.foregroundWidget.color = color;
                }
            }

            // Play is called whenever the bar is enabled, but the Animation component stays
            // enabled only when progress is at least 1.
            if(UpgradeReadyAnimation != null)
            {
                UpgradeReadyAnimation.enabled = (enabled && progress >= 1);

                if(enabled)
                {
                    UpgradeReadyAnimation.Play();
                }
            }
		}
    }

    /// <summary>
    /// Swaps the normal icon for the lock icon and the tier badge for the lock sprite.
    /// </summary>
    public void SetLocked(bool locked)
    {      
        RSNGUITools.SetActive(itemLock.gameObject, locked);       
        RSNGUITools.SetActive(itemTir.gameObject, !locked);
        RSNGUITools.SetActive(itemIconLock.gameObject, locked);       
        RSNGUITools.SetActive(itemIcon.gameObject, !locked);
    }

    /// <summary>
    /// Also hides the timer, unlock overlays and event icons so an empty slot shows nothing stale
    /// from a previous binding.
    /// </summary>
    public void SetEmpty(bool isEmpty)
    {
        RSNGUITools.SetActive(itemEmpty.gameObject, isEmpty);
        RSNGUITools.SetActive(itemLock.gameObject, !isEmpty);
        RSNGUITools.SetActive(itemTir.gameObject, !isEmpty);
        RSNGUITools.SetActive(itemIcon.gameObject, !isEmpty);
        RSNGUITools.SetActive(itemIconLock.gameObject, !isEmpty);
        RSNGUITools.SetActive(itemCount.gameObject, !isEmpty);
        RSNGUITools.SetActive(itemUnlocked.gameObject, false);
        RSNGUITools.SetActive(itemUnlockedGrade.gameObject, false);
        RSNGUITools.SetActive(this.timer.gameObject, false);
        RSNGUITools.SetActive(this.timeIcon.gameObject, false);
        RSNGUITools.SetActive(this.eventIcon.gameObject, false);        
    }

    /// <summary>
    /// Shows the count only for a consumable the user can buy or already owns. It always hides the
    /// tier badge.
    /// </summary>
    public void SetConsumableState(bool isConsumable, bool canBuy, bool has)
    {      
        RSNGUITools.SetActive(itemCount.gameObject, isConsumable && (canBuy || has));
        RSNGUITools.SetActive(itemTir.gameObject, false);
    }

    /// <summary>
    /// Owned or buyable equipment keeps the item's own background; otherwise it gets the fixed
    /// sprite. Count and tier are always hidden.
    /// </summary>
    public void SetEquipmentState(bool isEquipment, bool canBuy, bool has)
    {        
        if (canBuy || has)
        {
            _itemData.SetupItemBackgroundIcon(itemBack);
        }
        else
        {
            itemBack.spriteName = "shop_items_item_black_bg";
        }
        
        RSNGUITools.SetActive(itemCount.gameObject, false);
        RSNGUITools.SetActive(itemTir.gameObject, false);
    }

    //== Handlers ====================================================================================

    protected virtual void OnClick()
    {
        // Clicking the empty slot clears the picker selection and both item tooltips, removes the
        // user's item from the matching slot, then selects the empty id and shows the fight
        // button.
        if(itemId == ShopScrollItem.EMPTY_ID)
        {
            ShopWindow.Get.bottomPanelController.itemsController.itemsPicker.ClearSelected();
            ShopWindow.Get.rightTooltipController.HideTooltip();
            ShopWindow.Get.leftTooltipController.HideTooltip();

            OnItemEmpty();
            ShopWindow.Get.bottomPanelController.itemsController.itemsPicker.SetSelected(itemId, true);
            ShopWindow.Get.bottomPanelController.SetVisibleFightButton(true);
            
            return;
        }       
        
        // A click clears the unlocked mark with the true flag. The overlay and tab counts are then
        // refreshed before the picker reselects this item.
        StoreItemsController.Get.RemoveFromUnlocked(itemId, true);        
        CheckShowUnlocked();
        ShopWindow.Get.bottomPanelController.itemsController.UpdateTabsUnlockedCount();
                
        ShopWindow.Get.bottomPanelController.itemsController.itemsPicker.ClearSelected();
        ShopWindow.Get.bottomPanelController.itemsController.itemsPicker.SetSelected(itemId, true, true);
    }

    /// <summary>
    /// Selecting shows this item in the right tooltip, hides the others and rechecks the fight
    /// button. Deselecting changes nothing here.
    /// </summary>
    private void ProcessSelect(bool isSelect, bool byClick = false)
    {               
        if (_itemId == ShopScrollItem.EMPTY_ID)
        {
            ShopWindow.Get.bottomPanelController.SetVisibleFightButton(true);
            return;
        }                
        
        if (isSelect)
        {
            ShopWindow.Get.rightTooltipController.ShowTooltip(_storeItemId);
            ShopWindow.Get.leftTooltipController.HideTooltip();
            ShopWindow.Get.slotTooltipController.HideTooltip();
            
            ShopWindow.Get.bottomPanelController.CheckFightButton(_itemId);
        }
    }
    
    /// <summary>
    /// Reads both unlock flags from StoreItemsController and applies each overlay.
    /// </summary>
    private void CheckShowUnlocked()
    {
        bool unlocked = StoreItemsController.Get.IsUnlocked(this.itemId);
        bool unlockedGrade = StoreItemsController.Get.IsGradeUnlocked(this.itemId);

        ShowUnlocked(unlocked);
        ShowUnlockedGrade(unlockedGrade);
    }
	
	/// <summary>
	/// When shown, the tier badge gives way to the overlay, the container returns to full alpha and
	/// the icon dims to itemAlpha. When hidden, UpdateData runs again to restore what the shown
	/// branch changed.
	/// </summary>
	protected virtual void ShowUnlocked(bool show, float itemAlpha = 0.4f)
    {
        RSNGUITools.SetActive(itemUnlocked.gameObject, show);
        RSNGUITools.SetActive(itemTir.gameObject, !show);
        
        if (show)
        {
            container.alpha = 1.0f;
            itemIcon.alpha = itemAlpha;

            // Tiers 0 and 3 get blue, 1 grey and 2 green. Any other tier leaves the overlay
            // sprites' current colors.
            switch(_itemData.tir)
            {
                case 0:
                    SetUnlockedEffectColor(unlockedEffectColorBlue);
                    break;

                case 1:
                    SetUnlockedEffectColor(unlockedEffectColorGrey);
                    break;

                case 2:
                    SetUnlockedEffectColor(unlockedEffectColorGreen);
                    break;

                case 3:
                    SetUnlockedEffectColor(unlockedEffectColorBlue);
                    break;
            }
        }
        else
        {
            UpdateData();
            itemIcon.alpha = 1.0f;
        }
    }

    /// <summary>
    /// Tints every UISprite under the unlocked overlay, including nested ones.
    /// </summary>
    private void SetUnlockedEffectColor(Color color)
    {
        var comps = itemUnlocked.GetComponentsInChildren<UISprite>();

        for(int i = 0; i < comps.Length; i++)
        {
            comps[i].color = color;
        }
    }

    /// <summary>
    /// The overlay's Animation component is enabled and disabled together with the overlay.
    /// </summary>
    private void ShowUnlockedGrade(bool show)
    {
        RSNGUITools.SetActive(itemUnlockedGrade.gameObject, show);
        itemUnlockedGradeAnimation.enabled = show;
        
        if (show)
            container.alpha = 1.0f;
    }
    
    /// <summary>
    /// First shows the short title tooltip, or the release text for an empty slot. Then, for a real
    /// item, it manages the side tooltips.
    /// </summary>
    protected virtual void OnTooltip(bool show)
    {        
        if (show)
        {
            if (_itemData != null)
            {
                UITooltip.Show(_itemData.title);
            }
            else // Release item
            {                
                UITooltip.Show(Lang.Text("windows.lobby.tooltip.unwear"));
            }    	
        }
        else
        {
            MSTooltip.Hide();
        }
        
        if (_itemData == null) // EMPTY
            return;
        
        // Side tooltips are skipped while the chat setting is on or the expired-item tooltip is
        // open.
        if ((ShopWindow.Get != null) && SharedSettings.Get<bool>("lobby_chat_visible", false)) // On Chat TAB - no tooltip
            return;
        
        if (ShopWindow.Get.expiredTooltipController.IsVisible)
            return;      
   		   		
        var leftCtrl = ShopWindow.Get.leftTooltipController;
        var rightCtrl = ShopWindow.Get.rightTooltipController;

        // When hovering the item already shown on the right, the left tooltip is hidden. Any other
        // item opens on the left with the right tooltip's cachedJsTreeValues.
        if (show && _itemId == rightCtrl.ItemId)
        {
            leftCtrl.HideTooltip();
        }
        else if(show)
        {
            ShopWindow.Get.slotTooltipController.HideTooltip();

            leftCtrl.ShowTooltip(_storeItemId, rightCtrl.cachedJsTreeValues, true);
        }
    }
    
    /// <summary>
    /// Hides the left tooltip on both enter and exit.
    /// </summary>
    protected virtual void OnHover(bool isOver)
    {    
        if (_itemData == null) // EMPTY
            return;
        
        ShopWindow.Get.leftTooltipController.HideTooltip();
    }

    /// <summary>
    /// Maps the shop tab to a user slot id and clears whatever the user has there.
    /// </summary>
    private void OnItemEmpty()
    {
        UserItemsController.Get.ClearUserItemBySlotId(ShopWindow.GetSlotIdByShopTab(_shopTab));
    }
    
    #region PRIVATE METHODS

    /// <summary>
    /// Runs from ResetView, so each rebind reapplies upgradeProgressAnimationSpeed to the clip.
    /// </summary>
    private void ResetUpgradeReadyAnimation()
    {
        // When set, UpgradeReadyAnimation is expected to hold this clip; like Awake and
        // SetUpgradeProgress, this checks for null.
        if (UpgradeReadyAnimation != null)
            UpgradeReadyAnimation["UpgradeProgressGreenAnimation"].speed = this.upgradeProgressAnimationSpeed;
    }
    #endregion

    #region PUBLIC METHODS

    /// <summary>
    /// Drops the removal-event subscription without touching visuals or the timer, the same guarded
    /// unsubscribe as OnDisable and ResetView.
    /// </summary>
    public void Release()
    {
        if (UserDataEventType.RemoveItemEvent.Contains(OnRemoveValidityItem))
            UserDataEventType.RemoveItemEvent.Unsubscribe(OnRemoveValidityItem);
    }
    #endregion
}
