/*
 * Looks up the user's task by id and reports whether it is unfinished or in cooldown; a missing
 * record gives false.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если задание активно или в кулдауне
    class IsTaskAssignedOrCdCondition : JsCondition
    {
        int taskId;

		public override bool Invoke(IContext context)
		{
			var userTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(taskId);

			// A finished task still counts while IsCooldown is true.
			return userTask != null && (!userTask.IsFinished || userTask.IsCooldown);
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.taskId = args.ListValue[0].IntValue;
		}
    }
}
