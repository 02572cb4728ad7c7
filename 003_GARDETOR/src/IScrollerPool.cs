using UnityEngine;

/// <summary>
/// Represents different implementations for Scroller pooling.
/// </summary>
public interface IScrollerPool
{
    /// <summary>
    /// Preloads the pool with prefabs for the specified amount.
    /// </summary>
    /// <param name="count">Count of GameObjects to preallocate.</param>
    /// <param name="prefab">Prefab with GameObject.</param>
    void Preload(int count, GameObject prefab);

    /// <summary>
    /// Instantiate a GameObject using specified prefab from the pool.
    /// </summary>
    /// <param name="prefab">Prefab to use.</param>
    /// <returns>Instance of the prefab.</returns>
    GameObject Instantiate(GameObject prefab);

    /// <summary>
    /// Destroy a specific instance of GameObject, using the pool.
    /// </summary>
    /// <param name="instance">Instance to destroy.</param>
    void Destroy(GameObject instance);

    /// <summary>
    /// Dispose allocated resources of the pool.
    /// </summary>
    void Dispose();
}
