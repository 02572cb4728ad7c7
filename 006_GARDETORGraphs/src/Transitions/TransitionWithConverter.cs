/*
 * A transition from a node with a typed result to one that takes another input type. The converter
 * runs at preparation time on the previous node's current ExitData. Example: with x => x * 2 and
 * ExitData 4, the next node is prepared with 8. Built with a no-input target instead, it just
 * prepares that node and ignores the converter.
 */
using GARDETOR.Graphs.Nodes;
using System;

namespace GARDETOR.Graphs.Transitions
{
    /// <summary>
    /// Transition that using data from previous node instead of using blackboard.
    /// </summary>
    public class TransitionWithConverter<TPrevNodeData, TBlackboard, TNextNodeData> : GenericTransition<TPrevNodeData, TBlackboard>
    {
        private readonly INodeWithEnterData<TNextNodeData> _toConverted;
        private Func<TPrevNodeData, TNextNodeData> _converter;

        public TransitionWithConverter(INodeWithExitData<TPrevNodeData> from, INodeWithEnterData<TNextNodeData> to, TBlackboard blackboard,
            Func<TPrevNodeData, TNextNodeData> converter)
            : base(from, blackboard)
        {
            _toConverted = to;
            To = to;

            _converter = converter;
        }

        public TransitionWithConverter(INodeWithExitData<TPrevNodeData> from, INodeWithoutEnterData to, TBlackboard blackboard)
            : base(from, to, blackboard)
        {

        }

        protected override void CreateRequest()
        {
            // Exactly one target is set, depending on which constructor was used.
            if(_toConverted != null)
                _toConverted.PrepareNewRequest(_converter(_from.ExitData));
            else
                _toWithoutData.PrepareNewRequest();
        }
    }
}
