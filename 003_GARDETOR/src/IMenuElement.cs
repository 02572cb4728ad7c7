/// <summary>
/// Single MenuElement item.
/// Represents item entry requied by IMenuSorter and
/// carrying item order and path.
/// </summary>
/// <typeparam name="T">Element entry data.</typeparam>
public interface IMenuElement
<T>
{
	/// <summary>
	/// Gets a value indicating whether this element is isAvailable.
	/// </summary>
	/// <value>
	///   <c>true</c> if this instance is available; otherwise, <c>false</c>.
	/// </value>
	bool IsAvailable { get; set; }

	/// <summary>
	/// Gets the storead with IMenuElement<T> element.
	/// </summary>
	/// <returns>Stroed element.</returns>
	T GetElement();

	/// <summary>
	/// Gets the order of an element.
	/// </summary>
	/// <returns>Element's order.</returns>
	int GetOrder();
}
