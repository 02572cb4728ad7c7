using UnityEngine;

/// <summary>
/// The interface defines required properties for using with NRM.
/// </summary>
public interface INeoRecyclerItem
{
    /// <summary>
    /// Gets or sets the index in the data array
    /// </summary>
    int DataIndex { get; set; }

    /// <summary>
    /// Gets or sets the local position of the element
    /// </summary>
    Vector3 LocalPosition { get; set; }

    /// <summary>
    /// Gets the bounds wrapper.
    /// </summary>
    /// <value>The bounds wrapper.</value>
    UIWidget BoundsWrapper { get; }
}
