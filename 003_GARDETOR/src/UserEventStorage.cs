using PrideRen.EventModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The user's events by id. A load or a change tells of each event it gives (addedEvent) and of
/// each held event it ends (removedEvent), then publishes UpdateNewEvents.
/// </summary>
public class UserEventStorage : ObjectStorage<int, UserEventData>
{
    public readonly CompositeEvent<UserEventData> addedEvent = new CompositeEvent<UserEventData>();
    public readonly CompositeEvent<UserEventData> removedEvent = new CompositeEvent<UserEventData>();

    public UserEventStorage() : base((key, userEvent) => userEvent.id)
    {
    }

    public static UserEventStorage Get
    {
        get { return UserDataMap.Instance.userEventStorage; }
    }

    public new void Load(TreeNode node)
    {
        var held = GetObjects();
        base.Load(node);
        foreach (UserEventData userEvent in held)
        {
            if (GetObjectByKey(userEvent.id) == null)
            {
                removedEvent.Publish(userEvent);
            }
        }
        foreach (UserEventData userEvent in GetObjects())
        {
            addedEvent.Publish(userEvent);
        }
        GlobalEvents.GetEvent<UpdateNewEvents>().Publish();
    }

    /// <summary>
    /// Takes the events the server changed (records by key; an empty one ends the event held under
    /// the key): tells of each as a load does, then publishes UpdateNewEvents.
    /// </summary>
    public void Change(TreeNode events)
    {
        if (events == null || events.DictionaryValue == null)
        {
            return;
        }
        UserItemDataChangedEvent.Types change;
        foreach (var pair in events.DictionaryValue)
        {
            UserEventData userEvent = Change(pair.Key, pair.Value, out change);
            if (userEvent != null)
            {
                (change == UserItemDataChangedEvent.Types.Removed ? removedEvent : addedEvent).Publish(userEvent);
            }
        }
        GlobalEvents.GetEvent<UpdateNewEvents>().Publish();
    }
}
