/*
 * Builds the store list of event chests from the current event's decorations, keeping each chest
 * id whose store entry exists and whose visible condition holds; the buy button hands the chosen
 * item to NTVCustomizationPreviewWindow.Show rather than to a purchase sequence.
 */
namespace GARDETOR.GOB.Store
{
    public class EventChestViewModel : StoreListViewModel
    {
        public EventChestViewModel(string title) : base(title) { }

        public override void ClickedBuyButton(MetaItem item)
        {
            if (item == null)
                throw new System.ArgumentNullException(nameof(item));
            NTVCustomizationPreviewWindow.Show(item, true);
        }

        protected override System.Collections.Generic.List<MetaItem> GetItemsInternal()
        {
            var list = new System.Collections.Generic.List<MetaItem>();

            var evetDecorations = GameEventsController.Get.Decorations;
            // With no decorations for the current event, the list stays empty.
            if (evetDecorations == null)
                return list;

            foreach (var chestId in evetDecorations.eventShopChests)
            {
                var obj = ContentMap.Instance.storeItemsStorage.GetObjectByKey(chestId);
                // Chest ids with no entry in the store storage are skipped, not reported.
                if (obj != null && ElmenexHelpers.IsConditionValid(obj.visibleCondition))
                    list.Add(new MetaItem(obj));
            }

            return list;
        }
    }
}
