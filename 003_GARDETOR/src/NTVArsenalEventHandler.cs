/*
 * Turns three global game events into plain C# events for a single owner: Init subscribes the
 * handlers, Deinit removes them, and each handler forwards its data. Item changes are split: a
 * money change raises MoneyChanged and stops, and any other item is wrapped in a new MetaItem and
 * raised through WeaponChanged.
 */
using System;
using PrideRen.EventModel;

public class NTVArsenalEventHandler
{
    /// <summary>
    /// Each event starts with an empty delegate, so raising it never needs a null check, even with
    /// no listeners.
    /// </summary>
    public event Action MoneyChanged = () => { };
    public event Action WeaponSlotChanged = () => { };
    public event Action<UserData> UserAttrChanged = (a) => { };
    public event Action<MetaItem> WeaponChanged = (a) => { };

    public void Init()
    {
        GlobalEvents.GetEvent<UserItemDataChangedEvent>().Subscribe(OnUserItemDataChangedEvent);
        GlobalEvents.GetEvent<UserWeaponSlotUpdatedEvent>().Subscribe(OnUserWeaponSlotUpdated);
        GlobalEvents.GetEvent<UpdateUserAttrEvent>().Subscribe(OnUpdateUserAttr);
    }

    void OnUpdateUserAttr(UserData userData)
    {
        UserAttrChanged(userData);
    }

    void OnUserWeaponSlotUpdated()
    {
        WeaponSlotChanged();
    }

    void OnUserItemDataChangedEvent(UserItemDataChangedEvent.Args args)
    {
        if (args.IsMoney)
        {
            MoneyChanged();
            return;
        }

        // Every non-money item change ends up here, not only changes to weapons.
        MetaItem currentItem = new MetaItem(args.UserItem);
        WeaponChanged(currentItem);
    }

    public void Deinit()
    {
        GlobalEvents.GetEvent<UserItemDataChangedEvent>().Unsubscribe(OnUserItemDataChangedEvent);
        GlobalEvents.GetEvent<UserWeaponSlotUpdatedEvent>().Unsubscribe(OnUserWeaponSlotUpdated);
        GlobalEvents.GetEvent<UpdateUserAttrEvent>().Unsubscribe(OnUpdateUserAttr);
    }
}
