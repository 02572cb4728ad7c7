/*
 * Gathers everything assigned to one store group. Payment positions come first, then store items,
 * each kept only when its storeGroupId is nonzero, equals this group's id and its visible
 * condition holds. Both kinds are wrapped as MetaItem, and the base class sorts the combined list.
 * A buy click runs the purchase sequence with a null second argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRen;
using evbenia;
using UnityEngine;

namespace GARDETOR.GOB.Store
{
    public class StoreGroupViewModel : StoreListViewModel
    {
        private StoreGroups _storeGroup;

        public StoreGroupViewModel(StoreGroups storeGroup) : base(storeGroup.title)
        {
            _storeGroup = storeGroup;
        }

        public override void ClickedBuyButton(MetaItem item)
        {
            if (item == null)
                throw new ArgumentNullException("item");

            MetaItem.ExecutePurchaseSequence(item, null);
        }

        protected override List<MetaItem> GetItemsInternal()
        {
            List<MetaItem> result = new List<MetaItem>();

            var paymentPosData = ContentMap.Instance.paymentPositions.GetObjects()
                .Where(x => x.storeGroupId != 0 && x.storeGroupId == _storeGroup.id && ElmenexHelpers.IsConditionValid(x.visibleCondition));
            foreach (PaymentPositions paymentPositions in paymentPosData)
            {
                result.Add(new MetaItem(paymentPositions));
            }

            // Store items are appended after payment positions, but GetItems re-sorts the list.
            var storeItemsData = ContentMap.Instance.storeItemsStorage.GetObjects()
                .Where(x => x.storeGroupId != 0 && x.storeGroupId == _storeGroup.id && ElmenexHelpers.IsConditionValid(x.visibleCondition));
            foreach (StoreItems storeItems in storeItemsData)
            {
                result.Add(new MetaItem(storeItems));
            }

            return result;
        }
    }
}
