using System.Collections.Generic;

public class UserTaskGoals
{
    public int taskId;
    public double counterFactor;
    public string counterFormat;
    public int id;
    public string title;
    public int order;
    public string description;
    public bool optional;
    public string hintLabel;
    public int hintCounter;
    public string clientData;
    public Dictionary<int, int> cost;

    public UserTasks Task
    {
        get { return ContentMap.Instance.userTasks.GetObjectByKey(taskId); }
    }
}
