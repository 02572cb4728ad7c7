/*
 * Packages a meta item and a preview-selection callback as content data, adding both to the
 * inherited parameter table under the two static keys declared below.
 */
using GARDETOR.GOB.UI.Spinner;

namespace GARDETOR.GOB.UI.Spinner
{
    public class EventChestPreviewMetaItem : MetaContentDataBase
    {
        /// <summary>
        /// Set once at type initialization and shared by all instances, so each key names a
        /// parameter slot rather than a particular entry.
        /// </summary>
        public static readonly int MetaItemKey = GenerateUniqueId();
        public static readonly int ItemSelectedKey = GenerateUniqueId();

        private MetaItem itemToDraw;
        private PreviewWidgetSelectionHandler WidgetSelected;

        public EventChestPreviewMetaItem(MetaItem itemToDraw, PreviewWidgetSelectionHandler PreviewWidgetSelected)
            : base()
        {
            this.itemToDraw = itemToDraw;
            this.WidgetSelected = PreviewWidgetSelected;
            _parameters.Add(MetaItemKey, this.itemToDraw);
            _parameters.Add(ItemSelectedKey, this.WidgetSelected);
        }

        public override int GetUniqueId()
        {
            return GetHashCode();
        }
    }
}
