/*
 * Base for transitions that leave a node with a typed result. It keeps that node as _from so
 * subclasses and conditions can read its ExitData. The public constructor targets a node without
 * input and fills _toWithoutData. The protected one leaves it null for subclasses that store an
 * input-taking target themselves. SetCondition chooses between a blackboard-only check and one
 * that also sees the previous node's output. Each call replaces any earlier condition.
 */
using GARDETOR.Graphs.Conditions;
using GARDETOR.Graphs.Nodes;
using System;

namespace GARDETOR.Graphs.Transitions
{
    public abstract class GenericTransition<TPrevNodeData, TBlackboard>: Transition
    {
        protected readonly INodeWithExitData<TPrevNodeData> _from;

        //Один из двух должен быть равен null
        protected readonly INodeWithoutEnterData _toWithoutData;

        /// <summary>
        /// Handed to conditions built by SetCondition.
        /// </summary>
        private TBlackboard _blackboard;

        protected GenericTransition(INodeWithExitData<TPrevNodeData> from, TBlackboard blackboard)
        {
            _from = from;
            _blackboard = blackboard;

            // Also exposed as the untyped From, used in messages and ToString.
            From = _from;
        }

        public GenericTransition(INodeWithExitData<TPrevNodeData> from, INodeWithoutEnterData to, TBlackboard blackboard)
            : this(from, blackboard)
        {
            _toWithoutData = to;
            To = to;
        }

        public void SetCondition(Func<TBlackboard, bool> checker)
        {
            Condition = new ConditionWithoutData<TBlackboard>(_blackboard, checker);
        }

        //Использовать можно, но плохо. Не стоит.
        public void SetCondition(Func<TPrevNodeData, TBlackboard, bool> checker)
        {
            Condition = new ConditionWithEnterData<TPrevNodeData, TBlackboard>(_blackboard, _from, checker);
        }
    }
}
