using PrideRen.EventModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The content tree, fetched from the sign-in reply's contentDomain; the content storages fill from
/// it before AmfContentParsedEvent.
/// </summary>
public class ContentTreeLoadedEvent : CompositeEvent<TreeNode>
{
}

/// <summary>
/// The current user's records as the game server sends them after enter; the user storages fill
/// from it before UserInfoLoadedEvent.
/// </summary>
public class UserDataTreeLoadedEvent : CompositeEvent<TreeNode>
{
}
