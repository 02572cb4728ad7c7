/*
 * Shows a conversion dialog for a CustomizationOpenEntry. The entry travels inside
 * EventConvertationWindowParams through Show or Stash, and OnShow reads it back from
 * BoundQueueItem.UserData. OnShow applies the linked event's decoration style when there is one.
 * It takes an item pair and a refund-money pair from the first element of EntriesMap and fills a
 * count label and a flat texture for each. OnHide unbinds the buttons and releases both textures
 * through ImageLoader.Cleanup.
 */
using UnityEngine;

using evbenia;
using evbenia.UI;
using evbenia.collections.generic;
using GARDETOR.GOB;
using GARDETOR.ResourceSystem;

namespace GARDETOR.GOB.UI.Event
{
    public sealed class EventConvertationWindowParams : BaseWindowShowParams
    {
        /// <summary>
        /// Set only by the constructor, so the entry stays fixed for the life of the params object.
        /// </summary>
        public
            CustomizationOpenEntry 
                CustomiztionEntry { get; private set; }
        
        public    
            EventConvertationWindowParams( CustomizationOpenEntry entry ) : base()
        {
            CustomiztionEntry = entry;
        }
    }

    public class EventConvertationWindow : BaseWindow
    {
        
        [SerializeField]
        private UILabel _mainTitle;
        
        [SerializeField]
        private UILabel _subTitle;
        
        [SerializeField]
        private FastAndFuriousButton _exitButton;

        [SerializeField]
        private FastAndFuriousButton _mainButton;
        
        [SerializeField]
        private UILabel _gbTitle;

        [SerializeField]
        private UILabel _gbCount;

        [SerializeField]
        private UITexture _gbImage;

        [SerializeField]
        private UILabel _tokenTitle;

        [SerializeField]
        private UILabel _tokenCount;

        [SerializeField]
        private UITexture _tokenImage;
        
        /// <summary>
        /// Local size of the token texture as laid out; it is the size bound for both loaded
        /// textures.
        /// </summary>
        private Vector2 maxSize;

        private EventConvertationWindowParams _windowParameters;
        public static int windowType = windowTypesHash.GetHash("EventConvertationWindow");
        public override int type { get { return windowType; } }

        
        public static void Show(CustomizationOpenEntry entry)
        {
            var showParams = new EventConvertationWindowParams(entry);
            
            Create(windowType).Show(showParams, null);
        }
        
        /// <summary>
        /// Same params as Show, but the created window receives Stash instead of Show.
        /// </summary>
        public static void Stash(CustomizationOpenEntry entry)
        {
            var showParams = new EventConvertationWindowParams(entry);
            
            Create(windowType).Stash(showParams, null);
        }
        
        protected override void OnShow()
        {
            base.OnShow ();
            
            // Captured before any texture is loaded, so the bound reflects the layout size and not
            // a loaded image; the refund image reuses it.
            maxSize = _tokenImage.localSize;

            // The direct cast needs the bound item's user data to be these params, as Show and
            // Stash set it; any other type throws InvalidCastException.
            _windowParameters = (EventConvertationWindowParams)BoundQueueItem.UserData;
            var customizationOpenEntry = _windowParameters.CustomiztionEntry;

            // Without a linked event the window keeps whatever style data source it already had.
            if (customizationOpenEntry.HasLinkedEvent)
            {
                var decorations = customizationOpenEntry.LinkedEvent.Decoration;
                Style.DataSource = EventStyleFactory.CreateStyleDataSource( decorations );
            }

            Pair<Items, int> tokenEntryItem = null;
            Pair<Items, int> refundMoneyEntryItem = null;

            // Only the first entry of EntriesMap is read, because the loop breaks after one pass.
            // On an empty map both pairs stay null, and their labels and images are left
            // untouched.
            foreach (var entryItem in customizationOpenEntry.EntriesMap)
            {
                tokenEntryItem = entryItem.Value.Item;
                refundMoneyEntryItem = entryItem.Value.RefundMoney;
                break;
            }
            
            _mainTitle.text = Lang.Text("windows.event.convertation.maintitle");

            _subTitle.text = Lang.Text("windows.event.convertation.subtitle");
            
            _mainButton.Title = Lang.Text("windows.event.convertation.mainButton");
            
            _gbTitle.text = Lang.Text("windows.event.convertation.gbtext");
            
            _tokenTitle.text = Lang.Text("windows.event.convertation.tokentext");

            if (refundMoneyEntryItem != null)
            {
                // second holds the count and first the item passed to MetaItem. For example, a
                // pair whose second is 50 shows "50" next to that item's texture.
                _gbCount.text = refundMoneyEntryItem.second.ToString( );

                var tokenMetaItem = new MetaItem(refundMoneyEntryItem.first);

                ItemQualityUtility.LoadFlatTexture(tokenMetaItem, _gbImage, false, maxSize);
            }

            if (tokenEntryItem != null)
            {
                _tokenCount.text = tokenEntryItem.second.ToString();

                var tokenMetaItem = new MetaItem(tokenEntryItem.first);

                ItemQualityUtility.LoadFlatTexture(tokenMetaItem, _tokenImage, false, maxSize);
            }

            // Both buttons close the window; the handlers are cleared again in OnHide.
            _exitButton.Click = OnExitClicked;
            _mainButton.Click = OnExitClicked;
        }

        protected override void OnHide( bool skipAnimation = false )
        {
            base.OnHide (skipAnimation);
            
            _exitButton.Click = null;
            _mainButton.Click = null;
            // Releases the textures that OnShow loaded into these two widgets.
            ImageLoader.Cleanup(_tokenImage);
            ImageLoader.Cleanup(_gbImage);
        }
        
        private void OnExitClicked()
        {
            TryHide();
        }
    }
}
