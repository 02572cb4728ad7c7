/*
 * Compares the running platform name with a platform picked by a script-computed number, which is
 * evaluated on every Invoke and mapped to a name by the switch.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.AmfModule.NewJsTree.Values;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	internal class HaveSkinCondition : JsCondition
	{
		JsValue platformKey;

		public override bool Invoke(IContext context)
		{
			string pKey = null;
			
			// Each case is a single bit value; a sum such as 3 or any unlisted number leaves pKey
			// null.
			switch((int)((JsMethod<double>)platformKey).Invoke(context))
			{
			case 1:
				pKey = "web";
				break;
			case 2:
				pKey = "ios";
				break;
			case 4:
				pKey = "win";
				break;
			case 8:
				pKey = "osx";
				break;
			case 16:
				pKey = "android";
				break;
			case 32:
				pKey = "linux";
				break;
			case 64:
				pKey = "amazon";
				break;
			case 1024:
				pKey = "wsa";
				break;
			}
			
			return pKey == PlatformUtility.GetPlatformName();
			
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.platformKey = JsValue.ToValue(parser(args.ListValue[0]));
		}
	}
	
}
