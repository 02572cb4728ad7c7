/*
 * Runs a script against the item shown on screen: the skin item if one is set, otherwise the
 * weapon in the current slot when the arsenal window is visible; the item, callback and fallback
 * go to JsTools.SwitchContext.
 */
using System;
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Context;
using PrideRen.AmfModule.NewJsTree.Service;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	public class OnScreenItemContext : JsContext
	{
		JsMethod callback;
		JsMethod fallback;

		public override object Invoke(IContext context)
		{
			UserItemData item = null;

			// A set skin item takes priority over the arsenal weapon.
			if(item == null && MetaItemForSkin.SkinUserItemData != null)
			{
				item = MetaItemForSkin.SkinUserItemData;
			}

			if (item == null && NTVArsenalWindow.IsVisible())
			{
				// Reads the items equipped in the doll place and picks the one for the current
				// weapon slot.
				List<MetaItem> metaItemByPlace = UserItemsController.Get.GetMetaItemsByPlace("doll");
				MetaItem weaponMetaItem = UIEquipmentHero.GetWeaponMetaItem(WeaponsController.Get.CurrentWeaponSlotId, metaItemByPlace);

				//Get selected weapon slot
				item = UserDataMap.Instance.userItemsStorage.GetObjectByKey(weaponMetaItem.InstanceID);
			}

			return JsTools.SwitchContext (context, callback, item, fallback);
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.callback = parser(args.ListValue[0]);
			this.fallback = parser(args.ListValue[1]);
		}
	}
}
