/*
 * Relays the user's item changes in an older per-kind form: the static constructor subscribes to
 * UserItemDataChangedEvent and republishes each change as a create, update or remove event.
 * UserDataEvent keeps its handlers in one multicast delegate, and a removal carries only the
 * item's id and template, in ItemInfo.
 */
using System;
using PrideRen.EventModel;

/// <summary>
/// A removed item of the user.
/// </summary>
public class ItemInfo
{
    public string id;
    public int itemTplId;
}

/// <summary>
/// The older form of the user's item events, raised from UserItemDataChangedEvent: an item added,
/// changed or removed.
/// </summary>
public static class UserDataEventType
{
    public static readonly UserDataEvent<UserItemData> CreateUserItemData = new UserDataEvent<UserItemData>();
    public static readonly UserDataEvent<UserItemData> UpdateUserItemData = new UserDataEvent<UserItemData>();
    public static readonly UserDataEvent<ItemInfo> RemoveItemEvent = new UserDataEvent<ItemInfo>();

    /// <summary>
    /// Runs on the first access to this class, so changes published before anything touches these
    /// fields are not relayed.
    /// </summary>
    static UserDataEventType()
    {
        GlobalEvents.GetEvent<UserItemDataChangedEvent>().Subscribe(args =>
        {
            switch (args.EventType)
            {
                case UserItemDataChangedEvent.Types.Added:
                    CreateUserItemData.Publish(args.UserItem);
                    break;
                case UserItemDataChangedEvent.Types.Changed:
                    UpdateUserItemData.Publish(args.UserItem);
                    break;
                // Removed, and any other type, lands here.
                default:
                    RemoveItemEvent.Publish(new ItemInfo { id = args.UserItem.id, itemTplId = args.UserItem.itemTplId });
                    break;
            }
        }, true);
    }
}

public class UserDataEvent<T>
{
    private Action<T> _handlers;

    public void Subscribe(Action<T> handler)
    {
        _handlers += handler;
    }

    public void Unsubscribe(Action<T> handler)
    {
        _handlers -= handler;
    }

    public bool Contains(Action<T> handler)
    {
        return _handlers != null && Array.IndexOf(_handlers.GetInvocationList(), handler) >= 0;
    }

    public void Publish(T value)
    {
        // The delegate is null until a first subscriber, and publishing then does nothing.
        _handlers?.Invoke(value);
    }
}
