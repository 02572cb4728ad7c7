/*
 * True when the user's task with the given id is not finished yet but IsFinishable is set.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если задание реализовано
    class IsTaskReachedCondition : JsCondition
    {
        int taskId;

		public override bool Invoke(IContext context)
		{
			var userTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(taskId);

			// A finished task gives false even if it is still finishable; a missing record gives
			// false.
			return userTask != null && !userTask.IsFinished && userTask.IsFinishable;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.taskId = args.ListValue[0].IntValue;
		}
    }
}
