/*
 * Shows one store offer in a scroller cell. The label is the offer's TitleStore and the picture is
 * the target item's HUD icon, loaded at the size captured in Awake. On hide, the picture goes back
 * through ImageRenderHelper for weapons and through ImageLoader cleanup otherwise.
 */
using PrideRen;
using evbenia;
using UnityEngine;

namespace GARDETOR.GOB.UI
{
	public class ItemFragmentsStoreWidget : ScrollerContainerBase
	{
		[SerializeField]
		private UILabel _itemCount;
		[SerializeField]
		private UITexture _itemPicture;

		private Vector2 _originalSize;

		private ListStoreMetaItem _metaContent;

		protected override void Awake()
		{
			// The picture's size is read before any image is loaded, so each load uses this size.
			_originalSize = this._itemPicture.localSize;
			base.Awake();
			OnDeselect();
		}

		protected override void HandleShow(IMetaContentData metaContentData)
		{
			// The as-cast gives null for anything other than a ListStoreMetaItem.
			_metaContent = metaContentData as ListStoreMetaItem;

			UpdateView(_metaContent);
		}

		private void UpdateView(ListStoreMetaItem metaContent)
		{	
			MetaItem originalItem = metaContent.GetMetaItem();
			MetaItem targetItem = metaContent.TargetItem;

			_itemCount.text = originalItem.TitleStore;

			// Without a target item, the picture is left unchanged.
			if (targetItem != null)
			{
				string hashWithVersion = targetItem.HUDIcon;
				if (!string.IsNullOrEmpty(hashWithVersion))
				{
					ImageLoader.SetImage(_itemPicture, hashWithVersion, true, true, this._originalSize, true);
				}
				else
				{
					Logs.AddFormat("No hud icon present for: {0}", LoggerLevel.ERROR, targetItem.Title);
				}
			}
		}

		protected override void HandleHide()
		{
			var item = _metaContent.TargetItem;
			// Nothing was loaded for a missing target, so there is nothing to release.
			if (item == null)
				return;
			var itemPart = item.Item;
			if (itemPart.isWeapon())
			{
				ImageRenderHelper.Get.ReleaseTexture(_itemPicture.mainTexture);
			}
			else
			{
				ImageLoader.Cleanup(_itemPicture);
			}
		}
	}
}
