using GARDETOR.GOB.Codegen;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The signed-in user's own data: their items, tasks, buffs, events and friends.
/// </summary>
public class UserDataMap
{
    private static readonly UserDataMap _instance = new UserDataMap();

    public readonly UserItemsStorage userItemsStorage = new UserItemsStorage();
    /// <summary>
    /// Keyed by the task's template id.
    /// </summary>
    public readonly ObjectStorage<int, UserTaskData> userTaskStorage = new ObjectStorage<int, UserTaskData>((key, task) => task.tplId);
    public readonly UserBuffStorage userBuffStorage = new UserBuffStorage();
    /// <summary>
    /// Keyed by the event's id, which is the content event's.
    /// </summary>
    public readonly UserEventStorage userEventStorage = new UserEventStorage();
    public readonly UserFriendStorage userFriendStorage = new UserFriendStorage();

    public static UserDataMap Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Fills UserStorage.Get.CurrentUser from the "user" record of the user's data tree and the
    /// storages from its collections "userItems", "userTasks", "userBuffs", "userEvents" and
    /// "userFriends" (each a dictionary or a list of records); a missing collection empties its storage.
    /// </summary>
    public void Load(TreeNode userTree)
    {
        ValueObjectSerializer.Update(UserStorage.Get.CurrentUser, userTree.ExtractNodeSafe("user"));
        userItemsStorage.Load(userTree.ExtractNode("userItems"));
        userTaskStorage.Load(userTree.ExtractNode("userTasks"));
        userBuffStorage.Load(userTree.ExtractNode("userBuffs"));
        userEventStorage.Load(userTree.ExtractNode("userEvents"));
        userFriendStorage.Load(userTree.ExtractNode("userFriends"));
    }
}
