/*
 * A plain data record of one task: its texts, type, validity values, notification id and the ids
 * of its groups, with no behaviour.
 */
using System.Collections.Generic;

public class GenericTasks
{
    public int id;
    public string title;
    public int typeId;
    public int validity;
    public int reachValidity;
    public bool cancelable;
    public string assignedText;
    public string reachedText;
    public string impactDescription;
    public int localNotificationId;
    public List<int> groups;
}
