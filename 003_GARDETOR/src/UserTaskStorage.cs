using System.Collections.Generic;

/// <summary>
/// The user's tasks by their template id.
/// </summary>
public class UserTaskStorage : ObjectStorage<int, UserTaskData>
{
    public UserTaskStorage() : base((key, task) => task.tplId)
    {
    }

    public static UserTaskStorage Get
    {
        get { return UserDataMap.Instance.userTaskStorage; }
    }

    /// <summary>
    /// The daily and alpha tasks that are neither finished nor cancelled.
    /// </summary>
    public List<UserTaskData> GetDailyQuests()
    {
        return GetObjects().FindAll(task => !task.IsFinished && !task.cancelled && task.UserTask != null && task.UserTask.TaskType != null
            && (task.UserTask.TaskType.isDaily || task.UserTask.TaskType.isAlpha));
    }
}
