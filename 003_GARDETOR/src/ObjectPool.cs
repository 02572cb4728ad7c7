using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of prefabs that are handed out again once recycled. Dispose destroys every copy the pool
/// made, handed out or not.
/// </summary>
public class ObjectPool
{
    private static readonly Dictionary<GameObject, ObjectPool> Owners = new Dictionary<GameObject, ObjectPool>();

    private readonly Dictionary<GameObject, GameObject> _prefabs = new Dictionary<GameObject, GameObject>();
    private readonly Dictionary<GameObject, Stack<GameObject>> _idle = new Dictionary<GameObject, Stack<GameObject>>();

    /// <summary>
    /// A recycled copy of the prefab, active again, or a new one.
    /// </summary>
    public GameObject Spawn(GameObject prefab)
    {
        Stack<GameObject> idle;
        while (_idle.TryGetValue(prefab, out idle) && idle.Count > 0)
        {
            GameObject recycled = idle.Pop();
            if (recycled != null)
            {
                recycled.SetActive(true);
                return recycled;
            }
            _prefabs.Remove(recycled);
            Owners.Remove(recycled);
        }
        GameObject instance = Object.Instantiate(prefab);
        _prefabs[instance] = prefab;
        Owners[instance] = this;
        return instance;
    }

    public void Dispose()
    {
        foreach (GameObject instance in _prefabs.Keys)
        {
            Owners.Remove(instance);
            Object.Destroy(instance);
        }
        _prefabs.Clear();
        _idle.Clear();
    }

    /// <summary>
    /// Deactivates a copy and keeps it for the next Spawn of its prefab; an object that no pool
    /// holds is destroyed.
    /// </summary>
    internal static void Recycle(GameObject instance)
    {
        ObjectPool pool;
        if (!Owners.TryGetValue(instance, out pool))
        {
            Object.Destroy(instance);
            return;
        }
        GameObject prefab = pool._prefabs[instance];
        Stack<GameObject> idle;
        if (!pool._idle.TryGetValue(prefab, out idle))
        {
            pool._idle[prefab] = idle = new Stack<GameObject>();
        }
        if (!idle.Contains(instance))
        {
            instance.SetActive(false);
            idle.Push(instance);
        }
    }
}

public static class ObjectPoolExtensions
{
    public static void Recycle(this GameObject gameObject)
    {
        ObjectPool.Recycle(gameObject);
    }
}
