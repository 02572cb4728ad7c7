using PrideRen.EventModel;

// The user's data as the game server changes it (UserDataChangedCmd publishes these).

/// <summary>
/// One of the user's items was added, changed or removed; money is held as items, so a change of
/// money comes with IsMoney.
/// </summary>
public class UserItemDataChangedEvent : CompositeEvent<UserItemDataChangedEvent.Args>
{
    public enum Types
    {
        Added,
        Changed,
        Removed
    }

    public class Args
    {
        public Args(UserItemData userItem, Types eventType)
        {
            UserItem = userItem;
            EventType = eventType;
            IsMoney = userItem.Item != null && userItem.Item.isMoney();
        }

        public UserItemData UserItem { get; private set; }
        public bool IsMoney { get; private set; }
        public Types EventType { get; private set; }
    }
}

public class UserTaskListUpdatedEvent : CompositeEvent
{
}

/// <summary>
/// Payload: the current user, whose record (attributes, flags, ...) changed.
/// </summary>
public class UpdateUserAttrEvent : CompositeEvent<UserData>
{
}
