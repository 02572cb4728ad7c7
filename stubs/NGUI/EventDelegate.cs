// Stand-in for NGUI's EventDelegate: a callback in a widget's event list. A callback on a
// MonoBehaviour is kept as target and method name, so a cloned widget calls its own clone.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField]
    private MonoBehaviour mTarget;

    [SerializeField]
    private string mMethodName;

    [NonSerialized]
    private Callback mCachedCallback;

    public bool oneShot;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        mCachedCallback = call;
        if (call != null && call.Target is MonoBehaviour target)
        {
            mTarget = target;
            mMethodName = call.Method.Name;
        }
    }

    public bool isValid
    {
        get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    public bool Execute()
    {
        if (mCachedCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            for (var t = mTarget.GetType(); t != null && mCachedCallback == null; t = t.BaseType)
            {
                // Only methods without parameters are found here; NGUI's EventDelegate also binds
                // methods that take parameters, filling them from its parameter list.
                var method = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, method);
                }
            }
        }
        bool targetDestroyed = !ReferenceEquals(mTarget, null) && mTarget == null;
        if (mCachedCallback == null || targetDestroyed)
        {
            return false;
        }
        mCachedCallback();
        return true;
    }

    private bool Matches(Callback call)
    {
        return call != null && (call.Equals(mCachedCallback) || (call.Target is MonoBehaviour target && target == mTarget && call.Method.Name == mMethodName));
    }

    /// <summary>Runs every delegate of the list, dropping the one-shot ones after their run.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            var del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count || list[i] != del)
                {
                    continue;
                }
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            i++;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        return list != null && list.Exists(d => d != null && d.isValid);
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        Set(list, del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>Adds the callback unless the list holds it already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        var del = list.Find(d => d != null && d.Matches(callback));
        if (del == null)
        {
            del = new EventDelegate(callback);
            list.Add(del);
        }
        // This also sets oneShot on a delegate the list already held, which NGUI returns
        // unchanged; a null list throws here, where NGUI warns and returns null.
        del.oneShot = oneShot;
        return del;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        // Every matching delegate is removed here; NGUI's Remove drops only the first one it
        // finds.
        return list != null && list.RemoveAll(d => d != null && d.Matches(callback)) > 0;
    }
}
