using System.Collections.Generic;

/// <summary>
/// Selection is by item id. GetSelectedItem instead takes a slot code, so the two kinds of id must
/// not be mixed.
/// </summary>
public interface ISlotItemSelector
{
	/// <summary>
	/// Validates whether it is possible to select particular item.
	/// </summary>
	/// <param name="itemId">Item to validate.</param>
	/// <returns>Whether possible.</returns>
	bool CanSelectItem(int itemId);

	/// <summary>
	/// Applies particular item as selected for its slot.
	/// </summary>
	/// <param name="itemId">Item to select.</param>
	/// <param name="completionHandler">Completion handler.</param>
	void SelectItem(int itemId, System.Action<bool> completionHandler);

	/// <summary>
	/// Shows whether particular item is selected.
	/// </summary>
	/// <param name="itemId">Item to check.</param>
	/// <returns>Whether particular item is selected.</returns>
	bool IsItemSelected(int itemId);

	/// <summary>
	/// Returns identifier of currently selected item for slot.
	/// </summary>
	/// <param name="slotCode">Slot to check.</param>
	/// <returns>Equipped item identifier.</returns>
	int GetSelectedItem(int slotCode);

	/// <summary>
	/// Returns currently selected items for all slots.
	/// </summary>
	/// <returns>Equipped item identifiers.</returns>
	IEnumerable<int> GetSelectedItems();
}
