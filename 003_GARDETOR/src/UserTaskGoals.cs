/*
 * A task goal template whose Task property looks up its task by taskId.
 */
using System.Collections.Generic;

public class UserTaskGoals : GenericTaskGoals
{
    public int taskId;
    public double counterFactor;
    public string counterFormat;

    public UserTasks Task
    {
        get { return ContentMap.Instance.userTasks.GetObjectByKey(taskId); }
    }
}
