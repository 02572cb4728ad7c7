using System.Collections.Generic;

public class EventsController
{
    private static readonly EventsController _instance = new EventsController();

    public static EventsController Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// The content events of the user's events; with checkVisible, only those whose visibility
    /// condition holds.
    /// </summary>
    public List<Events> GetActiveEvents(bool checkVisible = true)
    {
        var result = new List<Events>();
        foreach (UserEventData userEvent in UserDataMap.Instance.userEventStorage.GetObjects())
        {
            Events contentEvent = userEvent.GetEvent();
            if (contentEvent != null && (!checkVisible || ElmenexHelpers.IsConditionValid(contentEvent.visibleCondition)))
            {
                result.Add(contentEvent);
            }
        }
        return result;
    }

    /// <summary>
    /// A main event is one the user has that is decorated for the event window.
    /// </summary>
    public bool IsMainEvent(Events contentEvent)
    {
        return contentEvent != null && contentEvent.Decoration != null
            && UserDataMap.Instance.userEventStorage.GetObjectByKey(contentEvent.id) != null;
    }

    /// <summary>
    /// The content tasks of the decorations' daily quest group; none without decorations.
    /// </summary>
    public List<UserTasks> GetDailyQuests(EventDecorations decorations)
    {
        return decorations != null ? GetGroupTasks(decorations.eventDailyQuests) : new List<UserTasks>();
    }

    public List<UserTasks> GetMainQuests(EventDecorations decorations)
    {
        return decorations != null ? GetGroupTasks(decorations.eventMainQuests) : new List<UserTasks>();
    }

    /// <summary>
    /// The user's items that are chests of the event.
    /// </summary>
    public List<UserItemData> GetUserChests(EventDecorations decorations)
    {
        var result = new List<UserItemData>();
        if (decorations == null || decorations.eventChests == null)
        {
            return result;
        }
        foreach (int chestId in decorations.eventChests)
        {
            var userItems = UserDataMap.Instance.userItemsStorage.itemTplIdIndexMult.Search(chestId);
            if (userItems != null)
            {
                result.AddRange(userItems);
            }
        }
        return result;
    }

    /// <summary>
    /// The rewards for the places of the rating; none without one.
    /// </summary>
    public List<EventRewards> GetRewards(UserRatings rating)
    {
        return rating != null ? GetEventRewards(rating.finishRewards) : new List<EventRewards>();
    }

    /// <summary>
    /// The overall rating of the event's decorations, or null.
    /// </summary>
    public UserRatings GetEventRating(Events contentEvent)
    {
        if (contentEvent == null || contentEvent.Decoration == null)
        {
            return null;
        }
        return ContentMap.Instance.userRatings.GetObjectByKey(contentEvent.Decoration.overallRating);
    }

    /// <summary>
    /// The content rewards of the ids, in their order; unknown ids are left out.
    /// </summary>
    public List<EventRewards> GetEventRewards(List<int> rewardIds)
    {
        var result = new List<EventRewards>();
        if (rewardIds == null)
        {
            return result;
        }
        foreach (int rewardId in rewardIds)
        {
            EventRewards reward = ContentMap.Instance.eventRewards.GetObjectByKey(rewardId);
            if (reward != null)
            {
                result.Add(reward);
            }
        }
        return result;
    }

    private static List<UserTasks> GetGroupTasks(int groupId)
    {
        return ContentMap.Instance.userTasks.GetObjects().FindAll(task => task.groups != null && task.groups.Contains(groupId));
    }
}
