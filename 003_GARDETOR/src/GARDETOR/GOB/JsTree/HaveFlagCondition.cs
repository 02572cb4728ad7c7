/*
 * True when the current user exists and reports having the flag named by the first string
 * argument; no current user gives false.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
    internal class HaveFlagCondition : JsCondition
    {
        string label;

		public override bool Invoke (IContext context)
		{
			if(UserStorage.Get.CurrentUser == null)
                return false;
            return UserStorage.Get.CurrentUser.HaveFlag(label);
		}

		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			label = args.ListValue[0].StringValue;
		}
    }
}
