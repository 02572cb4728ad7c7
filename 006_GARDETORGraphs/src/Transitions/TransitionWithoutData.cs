/*
 * A transition whose target needs no input, so it works from any source node. Firing it only makes
 * the target build a new request. Any condition can depend only on the blackboard.
 */
using GARDETOR.Graphs.Conditions;
using GARDETOR.Graphs.Nodes;
using System;

namespace GARDETOR.Graphs.Transitions
{
    /// <summary>
    /// After switching provides next node with data from the blackboard
    /// </summary>
    public class TransitionWithoutData<TBlackboard> : Transition
    {
        private readonly INode _from;
        private readonly INodeWithoutEnterData _to;

        /// <summary>
        /// Used only to build conditions in SetCondition.
        /// </summary>
        private TBlackboard _blackboard;

        public TransitionWithoutData(INode from, INodeWithoutEnterData to, TBlackboard blackboard)
        {
            _from = from;
            _to = to;
            
            From = _from;
            To = to;

            _blackboard = blackboard;
        }

        protected override void CreateRequest()
        {
            _to.PrepareNewRequest();
        }

        /// <summary>
        /// Replaces any earlier condition. Passing null gives a condition that always passes.
        /// </summary>
        public void SetCondition(Func<TBlackboard, bool> checker)
        {
            Condition = new ConditionWithoutData<TBlackboard>(_blackboard, checker);
        }
    }
}
