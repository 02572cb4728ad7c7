/*
 * Reports whether a task goal is reached, going from the goal's content entry to its task and then
 * to the user's goal progress for that task.
 */
using System;
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	class IsTaskGoalReachedCondition : JsCondition
	{
		int goalId;

		public override bool Invoke(IContext context)
		{
			UserTaskGoals userGoal = ContentMap.Instance.userTaskGoals.GetObjectByKey(goalId);
			
			if(userGoal != null)
			{
				UserTasks userTask = userGoal.Task;
				
				if(userTask != null)
				{
					UserTaskData taskData = UserDataMap.Instance.userTaskStorage.GetObjectByKey(userTask.id);
					// No user record for the task means the goal is not reached.
					if (taskData == null)
						return false;
					List<UserTaskData.GoalData> goalDatas = taskData.goals;

					for (int i = 0, e = goalDatas.Count; i < e; i++)
					{
						UserTaskData.GoalData goalData = goalDatas[i];
                        // Returns the reached flag of the first entry whose tplId equals the goal
                        // id; no match, a missing goal or a missing task all give false.
                        if (goalData.tplId == goalId)
                            return goalData.reached;
                    }
                }
            }

			return false;
		}

		public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.goalId = args.ListValue[0].IntValue;
		}
	}
}
