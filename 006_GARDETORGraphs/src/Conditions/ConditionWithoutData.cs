/*
 * A transition condition that decides from the blackboard alone. When no checker delegate is
 * given, it passes.
 */
using System;

namespace GARDETOR.Graphs.Conditions
{
    public class ConditionWithoutData<TBlackboard> : ICondition
    {
        protected TBlackboard _blackboard;
        private Func<TBlackboard, bool> _checker;

        /// <summary>
        /// Leaves _checker null, so subclasses that use this constructor must override CanPass to
        /// add a real check.
        /// </summary>
        protected ConditionWithoutData(TBlackboard blackboard)
        {
            _blackboard = blackboard;
        }

        public ConditionWithoutData(TBlackboard blackboard, Func<TBlackboard, bool> checker)
            : this(blackboard)
        {
            _checker = checker;
        }

        public virtual bool CanPass()
        {
            if (_checker == null)
                return true;
            else
                return _checker(_blackboard);
        }
    }
}
