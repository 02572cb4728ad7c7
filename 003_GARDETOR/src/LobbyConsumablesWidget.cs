/*
 * Shows grenade and medkit counts with one-click buy buttons, reading either the local player's
 * in-fight belt or the user's inventory. Init must run first: it picks the data source, wires both
 * buttons, subscribes to the events for that source and fills the labels through UpdateDataFull.
 * Every count, whether from the full refresh or from a single belt change, goes both to a label
 * and to ManageUIAnimation. In inventory mode the grenade button and grenade label read the Belt
 * slot, while fight data reads the Grenade slot. OnDestroy removes all three handlers whichever
 * mode was chosen.
 */
using System.Collections.Generic;
using PrideRen.EventModel;
using PrideRen.NetModule.StreamTransport;
using evbenia.common;
using UnityEngine;
using evbenia.UI;

public class LobbyConsumablesWidget : MonoBehaviour
{
    /// <summary>
    /// Every widget here is shown or hidden together by Toggle.
    /// </summary>
    public UIWidget[] Wrappers;

    public UIButton GrenadeButton;
    public UILabel GrenadeLabel;
    public UIAnimationController GrenadeAnimation;

    public UIButton MedkitButton;
    public UILabel MedkitLabel;
    public UIAnimationController MedkitAnimation;

    /// <summary>
    /// If items count is more than 1 then play loop aaniamtion
    /// Works only if UseFightData is true
    /// </summary>
    public int loopAnimationCount = 2; 

    public bool IsInitialized
    {
        get; private set;
    }

    /// <summary>
    /// Fixed at Init time, so a belt helper that appears later does not switch the widget into
    /// fight mode.
    /// </summary>
    public bool UseFightData
    {
        get; private set;
    }

    public void Toggle(bool isShown)
    {
        for (int i = 0, len = Wrappers.Length; i < len; i++)
        {
            UIHelpers.SetVisible(Wrappers[i], isShown);
        }
    }

    /// <summary>
    /// Write-only; it enables or disables both buy buttons together.
    /// </summary>
    public bool IsEnabled
    {
        set
        {
            GrenadeButton.isEnabled = value;
            MedkitButton.isEnabled = value;
        }
    }

    /// <param name="useFightData">if set to <c>true</c> than behaviour will depend on data from current fight. Works only after entering room.</param>
    public void Init(bool useFightData)
    {
        IsInitialized = true;
        // Falls back to inventory mode when there is no local player or belt helper, which is the
        // case before a room is entered even if fight data was requested.
        UseFightData = useFightData && TransportHelper.LocalPlayer != null && TransportHelper.LocalPlayer.beltItemsHelper != null;

        Toggle(true);

        GrenadeButton.onClick.Set(() =>
        {
            // Buys one more of the item in the Belt slot; with no such item it buys one of a
            // random valid Belt store item, and does nothing if that list is empty.
            UserItemData userItem = UserItemsController.Get.GetCurrentUserItemBySlot(ItemSlotType.Belt);
            if (userItem != null)
            {
                MetaItem metaItem = new MetaItem(userItem);
                metaItem.TryBuy(1);
            }
            else
            {
                //Try to buy some item
                List<StoreItems> validItems = StoreItemsControllerNeo.Get.GetValidStoreItemsBySlot(ItemSlotType.Belt);
                if (validItems.Count > 0)
                {
                    MetaItem metaItem = new MetaItem(validItems.Random());
                    metaItem.TryBuy(1);
                }
            }
        });

        MedkitButton.onClick.Set(() =>
        {
            // Same buy rule as the grenade button, applied to the Medkit slot.
            UserItemData userItem = UserItemsController.Get.GetCurrentUserItemBySlot(ItemSlotType.Medkit);
            if (userItem != null)
            {
                MetaItem metaItem = new MetaItem(userItem);
                metaItem.TryBuy(1);
            }
            else
            {
                //Try to buy some item
                List<StoreItems> validItems = StoreItemsControllerNeo.Get.GetValidStoreItemsBySlot(ItemSlotType.Medkit);
                if (validItems.Count > 0)
                {
                    MetaItem metaItem = new MetaItem(validItems.Random());
                    metaItem.TryBuy(1);
                }
            }
        });

        // Only the handlers for the chosen source are subscribed, so fight mode ignores inventory
        // changes and inventory mode ignores belt changes.
        if (UseFightData)
        {
            GlobalEvents.GetEvent<BeltItemDataChangedEvent>().Subscribe(OnBeltFightItemChanged);
            GlobalEvents.GetEvent<MemberRespawnedEvent>().Subscribe(OnMemberRespawnedEvent);

            // The animation controllers are initialized only in fight mode.
            GrenadeAnimation.Initialize();
            MedkitAnimation.Initialize();
        }
        else
        {
            GlobalEvents.GetEvent<UserItemDataChangedEvent>().Subscribe(OnUserItemDataChangedEvent);
        }

        UpdateDataFull();
    }

    /// <summary>
    /// Unsubscribing handlers that were never subscribed, or running before Init, is harmless here,
    /// so no mode check is needed.
    /// </summary>
    void OnDestroy()
    {
        GlobalEvents.GetEvent<BeltItemDataChangedEvent>().Unsubscribe(OnBeltFightItemChanged);
        GlobalEvents.GetEvent<MemberRespawnedEvent>().Unsubscribe(OnMemberRespawnedEvent);
        GlobalEvents.GetEvent<UserItemDataChangedEvent>().Unsubscribe(OnUserItemDataChangedEvent);
    }

    /// <summary>
    /// Rewrites both labels and animations from the chosen source; a slot missing from the belt, or
    /// with no inventory item, shows "0" and is treated as count 0.
    /// </summary>
    void UpdateDataFull()
    {
        if (UseFightData)
        {
            BeltItemsHelper helper = TransportHelper.LocalPlayer.beltItemsHelper;

            BeltItemsHelper.BeltItemInfo bi = helper.GetBeltItemInSlot(ItemSlotType.Medkit);
            if (bi != null)
            {
                OnBeltFightItemChangedHelper(bi);
            }
            else
            {
                MedkitLabel.text = "0";
                ManageUIAnimation(MedkitAnimation, 0);
            }

            bi = helper.GetBeltItemInSlot(ItemSlotType.Grenade);
            if (bi != null)
            {
                OnBeltFightItemChangedHelper(bi);
            }
            else
            {
                GrenadeLabel.text = "0";
                ManageUIAnimation(GrenadeAnimation, 0);
            }
        }
        else
        {
            // count must be reset between the two slots, otherwise a missing Belt item would show
            // the medkit count.
            int count = 0;

            UserItemData userItem = UserItemsController.Get.GetCurrentUserItemBySlot(ItemSlotType.Medkit);
            if (userItem != null)
            {
                count = userItem.GetCount();
            }
            ManageUIAnimation(MedkitAnimation, count);
            MedkitLabel.text = count.ToString();

            userItem = UserItemsController.Get.GetCurrentUserItemBySlot(ItemSlotType.Belt);
            count = 0;
            if (userItem != null)
            {
                count = userItem.GetCount();
            }

            ManageUIAnimation(GrenadeAnimation, count);
            GrenadeLabel.text = count.ToString();
        }
    }

    void OnUserItemDataChangedEvent(UserItemDataChangedEvent.Args args)
    {
        // Only belt-placeable items can change the counts, so any other item change skips the
        // refresh.
        if (args.UserItem.Item.beltPlaceable)
        {
            UpdateDataFull();
        }
    }

    void OnBeltFightItemChanged(BeltItemDataChangedEvent.Args args)
    {
        OnBeltFightItemChangedHelper(args.BeltItem);
    }

    /// <summary>
    /// Any slot id other than Medkit or Grenade is ignored.
    /// </summary>
    void OnBeltFightItemChangedHelper(BeltItemsHelper.BeltItemInfo changedItem)
    {
        switch (changedItem.slotId)
        {
            case ItemSlotType.Medkit:
                ManageUIAnimation(MedkitAnimation, changedItem.count);
                MedkitLabel.text = changedItem.count.ToString();
                break;
            case ItemSlotType.Grenade:
                ManageUIAnimation(GrenadeAnimation, changedItem.count);
                GrenadeLabel.text = changedItem.count.ToString();
                break;
        }
    }

    /// <summary>
    /// If items count is more than 1 then play loop animation
    /// </summary>
    /// <param name="controller"></param>
    void ManageUIAnimation(UIAnimationController controller, int count)
    {
        // Example with the default threshold: count 1 gives 1 < 2, so OnAlert repeats; count 3
        // gives 3 < 2 false, so it does not.
        controller.SetStateRepeat(UIAnimationState.UIAnimationStates.OnAlert, count < loopAnimationCount);
    }

    /// <summary>
    /// Reacts only to the local member's respawn, hiding any open bank info windows.
    /// </summary>
    void OnMemberRespawnedEvent(int ownerId)
    {
        if (ownerId != TransportWrapper.Get.MemberId)
            return;
        WindowManager.Get.HideWindowsOfTheseTypes(NTVBankThinInfoWindow.windowType);
    }
}
