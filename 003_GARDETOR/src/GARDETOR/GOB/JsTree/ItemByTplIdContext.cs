/*
 * Switches the script context to the user's item of the given template id, passing callback, the
 * item and fallback to JsTools.SwitchContext.
 */
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Context;
using PrideRen.StreamSerialization.TreeNodeContainer;
using System;
using PrideRen.AmfModule.NewJsTree.Service;

namespace GARDETOR.GOB.JsTree
{
	public sealed class ItemByTplIdContext : JsContext
	{
		int itemTplId;
		JsMethod callback;
		JsMethod fallback;

		public override object Invoke (IContext context)
		{
			UserItemData item = UserDataMap.Instance.userItemsStorage.itemTplIdIndex.Search (itemTplId);
			return JsTools.SwitchContext (context, callback, item, fallback);
		}

		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			itemTplId = args.ListValue[0].IntValue;
			callback = parser (args.ListValue[1]);
			// Arguments are read in order: the template id, then the callback and fallback
			// scripts, both built through the supplied parser.
			fallback = parser (args.ListValue[2]);
		}
	}
}
