/*
 * Builds the store offers for one item part. Offers indexed under the part's id are found first,
 * and then the group members indexed under each of those offers' ids are added. Only entries whose
 * visibility condition passes are kept, each wrapped in a MetaItem, and the base class sorts the
 * result. A buy click starts the purchase sequence, and the MetaItem given at construction is
 * returned as the target.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARDETOR.GOB.Store
{
	public class ItemFragmentsViewModel : StoreListViewModel
	{
		private readonly MetaItem _metaItem;
		private readonly Items _itemPart;

		public ItemFragmentsViewModel(MetaItem metaItem, Items itemPart)  : base(metaItem.Item.title)
		{
			_metaItem = metaItem;
			_itemPart = itemPart;
		}

		public override void ClickedBuyButton(MetaItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

            MetaItem.ExecutePurchaseSequence(item);
		}
		protected override List<MetaItem> GetItemsInternal()
		{
            int itemPartId = _itemPart.id;

            StoreItemsStorageData storeData = ContentMap.Instance.storeItemsStorage;

            // The search result is combined with the grouped offers into a new list below.
            List<StoreItems> availableItems = storeData.itemIdIndex.Search(itemPartId);

            // With no offers for the part, an empty list is returned and no group lookups run.
            if (availableItems == null || availableItems.Count == 0)
                return new List<MetaItem>();

            var newAvalItems = new List<StoreItems>();
            foreach (var item in availableItems)
            {
                var newList = storeData.groupItemIndex.Search(item.id);
                // Offers without group members add nothing.
                if (newList == null || newList.Count < 1)
                    continue;

                newAvalItems.AddRange(newList);
            }

            // The part's own offers come first, then the group members. Nothing is de-duplicated,
            // so an offer reached both ways appears twice.
            availableItems = availableItems.Concat(newAvalItems).ToList();

			// The visibility filter runs after the merge, so it applies to group members as well.
			var data = availableItems.Where(i => i.CheckVisibleCond()).ToList();
            var result = data.ConvertAll(storeItem => new MetaItem(storeItem));

			return result;
		}

		public override MetaItem GetTargetMetaItem()
		{
			return _metaItem;
		}
	}
}
