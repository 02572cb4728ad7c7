/*
 * A transition that prepares the next node with the previous node's ExitData, unchanged and of the
 * same type. The value is read when the transition fires, so it is the result of the run that just
 * finished. Built with a no-input target, it prepares that node with no data.
 */
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Graphs.Transitions
{
    /// <summary>
    /// After switching provides next node with data from the previous one
    /// </summary>
    public class TransitionWithEnterData<TPrevNodeData, TBlackboard> : GenericTransition<TPrevNodeData, TBlackboard>
    {
        private readonly INodeWithEnterData<TPrevNodeData> _toWithData;

        public TransitionWithEnterData(INodeWithExitData<TPrevNodeData> from, INodeWithEnterData<TPrevNodeData> to, TBlackboard blackboard) 
            : base(from, blackboard)
        {
            _toWithData = to;
            To = to;
        }

        public TransitionWithEnterData(INodeWithExitData<TPrevNodeData> from, INodeWithoutEnterData to, TBlackboard blackboard)
            :base(from, to, blackboard)
        {
            
        }

        protected override void CreateRequest()
        {
            // Only one target field is filled, depending on the constructor, and that one decides
            // how the next node is prepared.
            if (_toWithData != null)
                _toWithData.PrepareNewRequest(_from.ExitData);
            else
                _toWithoutData.PrepareNewRequest();
        }
    }
}
