/*
 * True when the user's task record for the integer task id exists and is not yet finished; a
 * missing record gives false.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если задание активно
	class IsTaskAssignedCondition : JsCondition
	{
		int taskId;

		public override bool Invoke(IContext context)
		{
			var userTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(taskId);

			return userTask != null && !userTask.IsFinished;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.taskId = args.ListValue[0].IntValue;
		}
	}
}
