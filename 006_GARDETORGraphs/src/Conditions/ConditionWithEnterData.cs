/*
 * A transition condition that decides from two things: the previous node's output and the
 * blackboard. It keeps a reference to the previous node, not a copy of its output. The node's
 * current ExitData is therefore read each time CanPass runs, which is after that node's request
 * has finished.
 */
using GARDETOR.Graphs.Nodes;
using System;

namespace GARDETOR.Graphs.Conditions
{
    /// <typeparam name="TPrevNodeData">Тип данных, которые получили с прошлого нода</typeparam>
    /// <typeparam name="TBlackboard">Тип блэкбоарда.</typeparam>
    public class ConditionWithEnterData<TPrevNodeData, TBlackboard>: ConditionWithoutData<TBlackboard>
    {
        private readonly INodeWithExitData<TPrevNodeData> _prevNode;
        private readonly Func<TPrevNodeData, TBlackboard, bool> _checker;

        public ConditionWithEnterData(
            TBlackboard blackboard, 
            INodeWithExitData<TPrevNodeData> prevNode, 
            Func<TPrevNodeData, TBlackboard, bool> checker)
            : base(blackboard)
        {
            _prevNode = prevNode;
            _checker = checker;
        }

        public override bool CanPass()
        {
            // With no checker the condition always passes, as in the base class.
            if (_checker == null)
                return true;

            return _checker(_prevNode.ExitData, _blackboard);
        }
    }
}
