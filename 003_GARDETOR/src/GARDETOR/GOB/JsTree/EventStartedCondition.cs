/*
 * Condition that is true when an event whose id equals the integer argument is among the active
 * events returned by EventsController.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	internal class EventStartedCondition : JsCondition
	{
		int eventId;

		public override bool Invoke (IContext context)
		{
			var activeEvents = EventsController.Get.GetActiveEvents (false);

			// Linear scan; an empty active list gives false.
			for (var i = 0; i < activeEvents.Count; i++)
			{
				if (activeEvents[i].id == eventId)
					return true;
			}

			return false;
		}

		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			eventId = args.ListValue [0].IntValue;
		}
	}
}
