/*
 * True only when a current user exists and their registration country equals the string argument
 * stored by ParseArguments.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	class RegCountryCondition : JsCondition
	{
		string label;

		public override bool Invoke (IContext context)
		{
			var user = UserStorage.Get.CurrentUser;
			return user != null && user.regCountry == label;
		}

		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			label = args.ListValue[0].StringValue;
		}
	}
}
