/*
 * Checks whether the user owns an item of the given template that has an expiry time, and whether
 * it expires within a time window computed by a script value.
 */
using System;
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.AmfModule.NewJsTree.Values;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	internal class HaveExpireItemCondition : JsCondition
	{
		int itemTplId;
		JsValue value;

		public override bool Invoke(IContext context)
		{
			List<UserItemData> itemList = UserItemsController.Get.GetUserItemDataList(itemTplId);
			
			if (itemList != null && itemList.Count > 0)
			{
				// Only the first item with a positive expireTime is checked.
				var item = itemList.Find(data => data.expireTime > 0);

				if (item != null)
				{
					double time = ((JsMethod<double>)this.value).Invoke(context);
					// A window of 0 accepts any expiring item; otherwise, with server time 1000
					// and window 60, only items expiring before 1060 pass.
					return time == 0 ? true : item.expireTime < PrideRen.Net.ServiceManager.MainService.GetServerTime() + time;
				}

				return false;
			}
			
			return false;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.itemTplId = args.ListValue[0].IntValue;
			this.value = JsValue.ToValue(parser(args.ListValue[1]));
		}
	}
}
