/*
 * Window show parameters that carry the store list view model and an event flag, both fixed at
 * construction.
 */
using evbenia.UI;
using GARDETOR.GOB.Store;

public sealed class HalloStoreWindowParams : BaseWindowShowParams
{
	public HalloStoreWindowParams(StoreListViewModel viewModel, bool isEvent)
	{
		ViewModel = viewModel;
		IsEvent = isEvent;
	}

	public StoreListViewModel ViewModel { get; private set; }
	public bool IsEvent { get; private set; }
}
