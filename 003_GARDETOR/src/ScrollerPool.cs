/*
 * Hands scroller items out from an ObjectPool, spawning on Instantiate and recycling on Destroy,
 * and can warm the pool with instances up front.
 */
using UnityEngine;

/// <summary>
/// Scroller items kept in an <see cref="ObjectPool"/>.
/// </summary>
public class ScrollerPool : IScrollerPool
{
    private readonly ObjectPool _pool = new ObjectPool();

    public void Preload(int count, GameObject prefab)
    {
        // All count instances are spawned before any is recycled, so none goes back to the pool
        // while the loop is still spawning.
        var made = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            made[i] = _pool.Spawn(prefab);
        }
        foreach (GameObject instance in made)
        {
            instance.Recycle();
        }
    }

    public GameObject Instantiate(GameObject prefab)
    {
        return _pool.Spawn(prefab);
    }

    public void Destroy(GameObject instance)
    {
        instance.Recycle();
    }

    public void Dispose()
    {
        _pool.Dispose();
    }
}
