using PrideRen.EventModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The user's events by id. A load tells of each event it holds (addedEvent) and of each held
/// event it no longer holds (removedEvent), then publishes UpdateNewEvents.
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
}
