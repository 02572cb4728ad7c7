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
}
