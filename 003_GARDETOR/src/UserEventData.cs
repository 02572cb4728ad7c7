using System;

public class UserEventData
{
    public int id;
    public double started;

    public Events GetEvent()
    {
        return ContentMap.Instance.eventStorage.GetObjectByKey(id);
    }

    /// <summary>
    /// The server time the event ends: its start plus the content event's validity in seconds.
    /// </summary>
    public double ExpireTime()
    {
        Events contentEvent = GetEvent();
        return started + (contentEvent != null ? contentEvent.validity : 0);
    }

    /// <summary>
    /// The same event (id) started at the same time, within epsilon seconds; two nulls are equal.
    /// </summary>
    public static bool Equals(UserEventData a, UserEventData b, double epsilon)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        return a != null && b != null && a.id == b.id && Math.Abs(a.started - b.started) <= epsilon;
    }
}
