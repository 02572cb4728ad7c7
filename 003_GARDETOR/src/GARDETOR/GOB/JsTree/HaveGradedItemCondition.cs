/*
 * Checks whether any inventory item of the given template has a grade equal to a script-computed
 * value; ParseArguments stores the template id and the value expression, and Invoke evaluates that
 * expression on each call.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.AmfModule.NewJsTree.Values;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если у пользователя в инвентаре есть предмет с нужным уровнем
	internal class HaveGradedItemCondition : JsCondition
	{
		int itemTplId;
		JsValue gradeValue;

		public override bool Invoke(IContext context)
		{
			// The double result is truncated to int, so 2.7 compares as grade 2.
			int grade = (int)((JsMethod<double>)this.gradeValue).Invoke(context);

			List<UserItemData> byTplId = UserDataMap.Instance.userItemsStorage.itemTplIdIndexMult.Search(this.itemTplId);

			// A null index result, meaning no items of that template, gives false.
			if (byTplId != null)
			{
				for (int i = 0, e = byTplId.Count; i < e; i++)
				{
					UserItemData item = byTplId[i];

					if (item.gradeId == grade)
						return true;
				}
			}

			return false;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.itemTplId = args.ListValue[0].IntValue;
			this.gradeValue = JsValue.ToValue(parser(args.ListValue[1]));
		}
	}
}
