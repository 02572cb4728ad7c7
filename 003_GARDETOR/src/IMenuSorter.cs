/// <summary>
/// IMenuSorter interface. Class that has to realize elements that can be sort. 
/// </summary>
/// <typeparam name="T">Element type.</typeparam>
public interface IMenuSorter<T>
{
	/// <summary>
	/// Registers the element.
	/// New function (in prev version only availibility could be changed).
	/// </summary>
	/// <param name="menuElement">Menu element.</param>
	void RegisterElement(IMenuElement<T> menuElement);

	/// <summary>
	/// Sets the element availability.
	/// </summary>
	/// <param name="element">Element.</param>
	/// <param name="availability">If set to <c>true</c> than element is available.</param>
	void SetElementAvailability(T element, bool availability);

	/// <summary>
	/// Gets the element by index.
	/// </summary>
	/// <returns>The element by index.</returns>
	/// <param name="index">Index.</param>
	T GetElementByIndex(int index);

	/// <summary>
	/// Get the index by element.
	/// </summary>
	/// <returns>Current position of element.</returns>
	/// <param name="element">Element.</param>
	int GetIndexByElement(T element);

	/// <summary>
	/// Refresh available element positions.
	/// </summary>
	int Refresh();
}
