/*
 * True when the user's task record for the integer id exists and IsFinished is set; ParseArguments
 * supplies the id before Invoke runs.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если задание уже выполнено
    class IsTaskFinishedCondition : JsCondition
    {
        int taskId;

		public override bool Invoke(IContext context)
		{
			var userTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(taskId);
			// A missing record gives false.
			return userTask != null && userTask.IsFinished;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.taskId = args.ListValue[0].IntValue;
		}
    }
}
