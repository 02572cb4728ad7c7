/*
 * Base for store lists. It keeps the title, leaves buying and item gathering to subclasses, and
 * sorts what they return.
 */
using System.Collections.Generic;

namespace GARDETOR.GOB.Store
{
	public abstract class StoreListViewModel
	{
		protected StoreListViewModel(string title)
		{
			Title = title;
		}

		public string Title { get; private set; }

		public abstract void ClickedBuyButton(MetaItem item);

		public virtual MetaItem GetTargetMetaItem()
		{
			return null;
		}

		public List<MetaItem> GetItems()
		{
			var items = GetItemsInternal();
			// Sorts in place, so GetItemsInternal must return a non-null list it owns.
			items.Sort(MetaItem.SimpleCompare);

			return items;
		}

		protected abstract List<MetaItem> GetItemsInternal();
	}   
}
