using System.Collections.Generic;

/// <summary>
/// Base interface of interactive list class.
/// Interactive list uses NeoRecycler for optimize resource using.
/// </summary>
/// <typeparam name="T">Array of elements.</typeparam>
public interface IInteractiveList<T>
{
    /// <summary>
    /// Allocate NeoRecycler.
    /// </summary>
    void Alocate();

    /// <summary>
    /// Reload elements of NeoRecylcer.
    /// </summary>
    /// <param name="content">List of element to be loaded.</param>
    void Reload(List<T> content);

    /// <summary>
    /// Dealocate this Interactive list.
    /// </summary>
    void Dealocate();
}
