using System;
using System.Collections.Generic;
using GARDETOR.GOB.Codegen;
using PrideRen.EventModel;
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
    public readonly UserTaskStorage userTaskStorage = new UserTaskStorage();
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
    /// The user's clan and party come from the records "userClan" and "userParty".
    /// </summary>
    public void Load(TreeNode userTree)
    {
        ValueObjectSerializer.Update(UserStorage.Get.CurrentUser, userTree.ExtractNodeSafe("user"));
        userItemsStorage.Load(userTree.ExtractNode("userItems"));
        userTaskStorage.Load(userTree.ExtractNode("userTasks"));
        userBuffStorage.Load(userTree.ExtractNode("userBuffs"));
        userEventStorage.Load(userTree.ExtractNode("userEvents"));
        userFriendStorage.Load(userTree.ExtractNode("userFriends"));
        UserStorage.Get.CurrentClan.Load(userTree.ExtractNode("userClan"));
        UserStorage.Get.CurrentParty.Load(userTree.ExtractNode("userParty"));
    }

    /// <summary>
    /// Takes what the game server changed, in the shape of the user's data tree: a "user" record
    /// updates CurrentUser (UpdateUserAttrEvent, then LevelUpEvent for each of the user's levels that
    /// rose); in "userItems" and "userTasks" each record is added or updated, and a null one removed
    /// (UserItemDataChangedEvent for each item, then UserTaskListUpdatedEvent once); "userEvents"
    /// likewise (UserEventStorage.Change); a "userClan" or "userParty" record replaces the user's
    /// clan or party.
    /// </summary>
    public void Change(TreeNode changes)
    {
        TreeNode user = changes.ExtractNode("user");
        if (user != null)
        {
            var levelTypes = (UserLevelTypes[])Enum.GetValues(typeof(UserLevelTypes));
            int[] levels = Array.ConvertAll(levelTypes, UserStorage.Get.CurrentUser.GetLevel);
            ValueObjectSerializer.Update(UserStorage.Get.CurrentUser, user);
            GlobalEvents.GetEvent<UpdateUserAttrEvent>().Publish(UserStorage.Get.CurrentUser);
            for (int i = 0; i < levelTypes.Length; i++)
            {
                int level = UserStorage.Get.CurrentUser.GetLevel(levelTypes[i]);
                if (level > levels[i])
                {
                    GlobalEvents.GetEvent<LevelUpEvent>().Publish(new LevelUpArgs { levelType = levelTypes[i], oldLevel = levels[i], newLevel = level });
                }
            }
        }
        UserItemDataChangedEvent.Types change;
        foreach (var pair in Records(changes.ExtractNode("userItems")))
        {
            UserItemData item = userItemsStorage.Change(pair.Key, pair.Value, out change);
            if (item != null)
            {
                GlobalEvents.GetEvent<UserItemDataChangedEvent>().Publish(new UserItemDataChangedEvent.Args(item, change));
            }
        }
        TreeNode tasks = changes.ExtractNode("userTasks");
        if (tasks != null)
        {
            foreach (var pair in Records(tasks))
            {
                userTaskStorage.Change(pair.Key, pair.Value, out change);
            }
            GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Publish();
        }
        userEventStorage.Change(changes.ExtractNode("userEvents"));
        if (changes.ExtractNode("userClan") != null)
        {
            UserStorage.Get.CurrentClan.Load(changes.ExtractNode("userClan"));
        }
        if (changes.ExtractNode("userParty") != null)
        {
            UserStorage.Get.CurrentParty.Load(changes.ExtractNode("userParty"));
        }
    }

    private static IEnumerable<KeyValuePair<string, TreeNode>> Records(TreeNode collection)
    {
        return collection != null && collection.DictionaryValue != null ? collection.DictionaryValue : new Dictionary<string, TreeNode>();
    }
}
