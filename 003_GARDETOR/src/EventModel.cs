/*
 * Holds the currently selected event together with the player's stored data and decorations for
 * it, and notifies subscribers through Changed whenever that selection is replaced or cleared.
 * TryUpdate looks up the user data by event id and skips the update when it matches the held data
 * within a 0.01 tolerance argument; otherwise it swaps all three values before raising Changed.
 */
using UnityEngine;
using System;
using PrideRen;


public class EventModel
{
    public event Action<EventModel> Changed;
    public bool Initialized { get { return Decorations != null; } }
    public int EventId { get { return (CurrentEvent != null ? CurrentEvent.id : -1); } }
    public int DecorationsId { get { return (Decorations != null ? Decorations.id : -1); } }
    public Events CurrentEvent { get; private set; }
    public UserEventData EventData { get; private set; }

    public EventDecorations Decorations { get; private set; }

    public bool IsEventEquals(UserEventData eventData)
    {
        return UserEventData.Equals(eventData, EventData, 0.01);
    }

    /// <summary>
    /// Returns false without changing anything when no user data exists or it matches the current
    /// data. After a change it returns Initialized, so the result can be false even though Changed
    /// has already fired, when the event has no Decoration.
    /// </summary>
    public bool TryUpdate(Events evnt)
    {
        var data = GetUserEventData(evnt);
        if (data == null)
        {
            return false;
        }

        if (IsEventEquals(data))
        {
            return false;
        }

        CurrentEvent = evnt;
        EventData = data;
        Decorations = CurrentEvent.Decoration;

        OnChanged();
        return Initialized;
    }


    public void Clear()
    {
        CurrentEvent = null;
        Decorations = null;
        EventData = null;
        OnChanged();
    }

    public override string ToString()
    {
        if (!Initialized)
        {
            return string.Format("Initialized: {0}", false);
        }

        return string.Format("Initialized: {0}; EventId: {1}; DecorationsId: {2}",
            Initialized, EventId, DecorationsId);
    }

    private static UserEventData GetUserEventData(Events evnt)
    {
        if (evnt == null)
        {
            return null;
        }

        var storage = UserDataMap.Instance.userEventStorage;
        var data = storage.GetObjectByKey(evnt.id);
        return data;
    }

    protected virtual void OnChanged()
    {
        var handler = Changed;
        if (handler != null)
        {
            handler(this);
        }
    }
}
