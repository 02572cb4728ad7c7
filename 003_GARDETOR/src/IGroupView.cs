using UnityEngine;

/// <summary>
/// Base interface for group view classes
/// </summary>
public interface IGroupView
{
    /// <summary>
    /// Simple set item method
    /// </summary>
    /// <param name="item">Item to set</param>
    void SetItem(GameObject item);

    /// <summary>
    /// Just destroy's all GameObjects, that this view class contains
    /// </summary>
    void DestroyItems();
}
