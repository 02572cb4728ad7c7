/*
 * Shows one carousel place from its content data. If the data holds the spinner key, it reads the
 * wheel and its selection handler; otherwise it reads the chest item and that handler. It then
 * fills the title and picture and sets the state marks. HandleHide clears these and the loaded
 * image so a reused widget starts empty, and a click passes the widget to the stored handler.
 */
using Controllers.Spinner;
using UnityEngine;

namespace GARDETOR.GOB.UI.Spinner
{
    /// <summary>
    /// A place of the fair's carousel: a wheel (EventSpinnerPreviewMetaItem) with its state, or an
    /// event chest (EventChestPreviewMetaItem). A click tells the content's selection handler.
    /// </summary>
    public class SpinnerPreviewWidget : ScrollerContainerBase
    {
        [SerializeField]
        private UILabel _title;

        [SerializeField]
        private UITexture _picture;

        [SerializeField]
        private UIWidget _canSpinMark;

        [SerializeField]
        private UIWidget _completedMark;

        private PreviewWidgetSelectionHandler _selected;

        public SpinningWheel Spinner { get; private set; }

        public MetaItem Chest { get; private set; }

        public bool IsSpinnerWidget
        {
            get { return Spinner != null; }
        }

        /// <summary>
        /// Shows whether the wheel can be spun and whether it is completed.
        /// </summary>
        public void UpdateState()
        {
            // Marks are hidden by alpha 0 rather than deactivated; for a chest both stay hidden.
            _canSpinMark.alpha = IsSpinnerWidget && Spinner.CanSpin() ? 1f : 0f;
            _completedMark.alpha = IsSpinnerWidget && Spinner.IsCompleted() ? 1f : 0f;
        }

        protected override void HandleShow(IMetaContentData metaContentData)
        {
            // Data without the spinner key is read as a chest, so it must carry the chest keys.
            if (metaContentData.ContainsKey(EventSpinnerPreviewMetaItem.SpinnerKey))
            {
                Spinner = metaContentData.GetParameter<SpinningWheel>(EventSpinnerPreviewMetaItem.SpinnerKey);
                _selected = metaContentData.GetParameter<PreviewWidgetSelectionHandler>(EventSpinnerPreviewMetaItem.SpinnerSelectedKey);
                _title.text = Spinner.Data.title;
                evbenia.ImageLoader.SetImage(_picture, Spinner.Data.smallIcon);
            }
            else
            {
                Chest = metaContentData.GetParameter<MetaItem>(EventChestPreviewMetaItem.MetaItemKey);
                _selected = metaContentData.GetParameter<PreviewWidgetSelectionHandler>(EventChestPreviewMetaItem.ItemSelectedKey);
                _title.text = Chest.TitleStore;
                evbenia.ImageLoader.SetImage(_picture, Chest.Item.pictureAssetName);
            }
            UpdateState();
        }

        protected override void HandleHide()
        {
            Spinner = null;
            Chest = null;
            _selected = null;
            evbenia.ImageLoader.Cleanup(_picture);
        }

        private void OnClick()
        {
            // HandleHide clears the handler, so a click on a hidden widget does nothing.
            if (_selected != null)
            {
                _selected(this);
            }
        }
    }
}
