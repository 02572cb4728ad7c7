using System;

/// <summary>
/// Deprecated. Will be removed soon. Use IScrollerPool or specific implementation instead.
/// The interface defines methods for managing NeoRecylerItem.
/// </summary>
/// <typeparam name="T">Type of elements.</typeparam>
public interface INeoRecyclerManager
<T>
	where T : class, INeoRecyclerItem
{
	/// <summary>
	/// Gets a T element to use.
	/// </summary>
	/// <returns>T element.</returns>
	/// <param name="index">Index in data array.</param>
	T RetainItem(int index);

	/// <summary>
	/// Releases the element after using.
	/// </summary>
	/// <param name="item">T element.</param>
	void ReleaseItem(T item);

	/// <summary>
	/// Updates the element.
	/// </summary>
	/// <param name="item">T element.</param>
	/// <param name="index">Index.</param>
	void UpdateItem(T item, int index);
}
