/*
 * Scans all user tasks for one in the given group that is either unfinished or in cooldown.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	// Возвращает true, если одно из заданий идентификатора принадлежит к указанной группе активно или в кулдауне
	class IsTaskAssignedOrCdFromGroupCondition : JsCondition
    {
        int groupId;

		public override bool Invoke(IContext context)
		{
			var result = false;

			var userTasks = UserDataMap.Instance.userTaskStorage.GetObjects();

			foreach (var task in userTasks)
			{
				// The state test runs before the groups lookup, and the first matching task ends
				// the loop; no tasks gives false.
				if ((!task.IsFinished || task.IsCooldown) && task.UserTask.groups.Contains(groupId))
				{
					result = true;
					break;
				}
			}

			return result;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.groupId = args.ListValue[0].IntValue;
		}
	}
}
