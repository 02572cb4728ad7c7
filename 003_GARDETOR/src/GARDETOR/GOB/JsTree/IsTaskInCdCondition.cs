/*
 * True when the user's task record for the given id exists and is in cooldown; a missing record
 * yields false.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если задание в кулдауне для выполнения пользователем
	class IsTaskInCdCondition : JsCondition
    {
        int taskId;

		public override bool Invoke(IContext context)
		{
			var userTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(taskId);
			// Finished state is not checked here, only IsCooldown.
			return userTask != null && userTask.IsCooldown;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.taskId = args.ListValue[0].IntValue;
		}
    }
}
