/*
 * Checks whether the current user's country equals a string argument; ParseArguments stores that
 * string and must run before Invoke reads it.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	internal class CountryCondition : JsCondition
	{
		string label;

		public override bool Invoke (IContext context)
		{
			var user = UserStorage.Get.CurrentUser;

			// No current user gives false.
			return user != null && user.country == label;
		}

		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			label = args.ListValue[0].StringValue;
		}
	}
}
