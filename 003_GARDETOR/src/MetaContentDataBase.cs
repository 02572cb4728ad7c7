/*
 * Holds a cell's parameters by int key plus a callback chain per key. SetParameter stores the
 * value and then calls that key's chain with it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Content of a list cell as parameters by key (keys from GenerateUniqueId); setting a parameter
/// tells the ones subscribed to its key.
/// </summary>
public abstract class MetaContentDataBase : IMetaContentData
{
    private static int _lastId;

    protected readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
    private readonly Dictionary<int, Delegate> _subscribers = new Dictionary<int, Delegate>();

    /// <summary>
    /// A parameter key that no other has.
    /// </summary>
    public static int GenerateUniqueId()
    {
        // Pre-increment on a static counter shared by all subclasses, so the first key issued is
        // 1.
        return ++_lastId;
    }

    public T GetParameter<T>(int parameterKey)
    {
        object value;
        // A missing key gives default(T), e.g. 0 for int; a stored value of another type makes the
        // cast throw.
        return _parameters.TryGetValue(parameterKey, out value) ? (T)value : default(T);
    }

    public void SetParameter<T>(int parameterKey, T value)
    {
        _parameters[parameterKey] = value;
        Delegate subscribers;
        // The chain is cast to Action<T>, so subscribers must have used the same T as this call.
        if (_subscribers.TryGetValue(parameterKey, out subscribers))
        {
            ((Action<T>)subscribers)(value);
        }
    }

    public bool ContainsKey(int parameterKey)
    {
        return _parameters.ContainsKey(parameterKey);
    }

    public void Subscribe<T>(int parameter, Action<T> callback)
    {
        Delegate subscribers;
        // Leaves null when the key has none; Delegate.Combine(null, callback) then gives callback
        // alone.
        _subscribers.TryGetValue(parameter, out subscribers);
        _subscribers[parameter] = Delegate.Combine(subscribers, callback);
    }

    public void Unsubscribe<T>(int parameter, Action<T> callback)
    {
        Delegate subscribers;
        if (_subscribers.TryGetValue(parameter, out subscribers))
        {
            subscribers = Delegate.Remove(subscribers, callback);
            if (subscribers == null)
            {
                // Removing the emptied key means SetParameter finds no chain and calls nothing.
                _subscribers.Remove(parameter);
            }
            else
            {
                _subscribers[parameter] = subscribers;
            }
        }
    }

    public abstract int GetUniqueId();
}
