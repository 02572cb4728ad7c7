/*
 * Lists the payment positions in the current event's money store group whose visible condition
 * holds, wrapping each in a MetaItem; a buy click goes straight to
 * MetaItem.ExecutePurchaseSequence.
 */
using System.Linq;

namespace GARDETOR.GOB.Store
{
    public class EventMoneyViewModel : StoreListViewModel
    {
        public EventMoneyViewModel(string title) : base(title) { }

        public override void ClickedBuyButton(MetaItem item)
        {
            if (item == null)
                throw new System.ArgumentNullException(nameof(item));

            MetaItem.ExecutePurchaseSequence(item, null);
        }

        protected override System.Collections.Generic.List<MetaItem> GetItemsInternal()
        {
            var list = new System.Collections.Generic.List<MetaItem>();

            var evetDecorations = GameEventsController.Get.Decorations;
            // Without decorations there is no group id to match, so an empty list is returned.
            if(evetDecorations == null)
                return list;

            // The nonzero check excludes ungrouped positions: if eventMoneyStoreGroup is 0, no
            // position matches and the list is empty.
            var pps = ContentMap.Instance.paymentPositions.GetObjects().Where(
                x => x.storeGroupId != 0 && x.storeGroupId == evetDecorations.eventMoneyStoreGroup && ElmenexHelpers.IsConditionValid(x.visibleCondition));

            foreach (var item in pps)
            {
                list.Add(new MetaItem(item));
            }

            return list;
        }
    }
}
