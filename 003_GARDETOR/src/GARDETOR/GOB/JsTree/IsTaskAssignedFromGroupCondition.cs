/*
 * True when any unfinished user task belongs to the group id given as the first argument, checked
 * through its UserTask groups list.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если одно из заданий идентификатора принадлежит к указанной группе активно
	class IsTaskAssignedFromGroupCondition : JsCondition
	{
		int groupId;

		public override bool Invoke(IContext context)
		{
			var result = false;

			var userTasks = UserDataMap.Instance.userTaskStorage.GetObjects();

			foreach (var task in userTasks)
			{
				// The first match stops the scan; with no tasks the result stays false.
				if (!task.IsFinished && task.UserTask.groups.Contains(groupId))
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
