/*
 * True when the user's buff storage index finds an entry for the buff template id given as the
 * first argument.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	internal class HaveBuffCondition : JsCondition
	{
		int buffTplId;

		public override bool Invoke (IContext context)
		{
			// A null search result means no such buff.
			return UserDataMap.Instance.userBuffStorage.tplIdIndex.Search(buffTplId) != null;
		}

		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.buffTplId = args.ListValue[0].IntValue;
		}
	}
}
