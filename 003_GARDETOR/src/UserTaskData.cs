using System;
using System.Collections.Generic;

public class UserTaskData
{
    public int id;
    public List<GoalData> goals;
    public int tplId;
    public double finished;
    public double cdTime;
    public bool cancelled;
    public double expireTime;
    public double reachTime;

    public UserTasks UserTask
    {
        get { return ContentMap.Instance.userTasks.GetObjectByKey(tplId); }
    }

    public bool IsFinished
    {
        get { return finished > 0; }
    }

    /// <summary>
    /// Finished and waiting until cdTime before it can be given again.
    /// </summary>
    public bool IsCooldown
    {
        get { return cdTime > Utils.TimestampServer(); }
    }

    /// <summary>
    /// Its goals are reached, so it may be finished.
    /// </summary>
    public bool IsFinishable
    {
        get { return reachTime > 0; }
    }

    /// <summary>
    /// The first goal not reached yet, or null when all are.
    /// </summary>
    public GoalData ActiveGoal
    {
        get { return goals != null ? goals.Find(goal => !goal.reached) : null; }
    }

    /// <summary>
    /// Its template lets it be cancelled (cancelable and cancelCondition) and it is not finished.
    /// </summary>
    public bool IsCancelable
    {
        get { return !IsFinished && UserTask.cancelable && ElmenexHelpers.IsConditionValid(UserTask.cancelCondition); }
    }

    public class GoalData
    {
        public int id;
        public double count;
        public bool reached;
        public int tplId;

        public UserTaskGoals UserTaskGoal
        {
            get { return ContentMap.Instance.userTaskGoals.GetObjectByKey(tplId); }
        }

        public double CurrentCount
        {
            get { return count; }
        }

        /// <summary>
        /// The count that reaches the goal (its hintCounter), 0 for an unknown goal.
        /// </summary>
        public int MaxCount
        {
            get { return UserTaskGoal != null ? UserTaskGoal.hintCounter : 0; }
        }

        public float Progress
        {
            get { return MaxCount > 0 ? (float)Math.Min(1d, count / MaxCount) : 0f; }
        }

        /// <summary>
        /// "count/target".
        /// </summary>
        public string HintText
        {
            get { return string.Format("{0}/{1}", Math.Min(count, MaxCount), MaxCount); }
        }
    }
}
