/*
 * A node that needs no input and produces no typed result. Each PrepareNewRequest builds a new
 * request from the blackboard through the stored creator. It can only link to nodes that need no
 * input.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Graphs.Transitions;

namespace GARDETOR.Graphs.Nodes
{
    public class NodeWithoutResult<TBlackboard>: NodeBase<TBlackboard>, INodeWithoutEnterData
    {
        private CreateRequestWithoutResult<TBlackboard> _creator;

        /// <summary>
        /// Leaves _creator null, so a subclass using this constructor must override CreateRequest.
        /// </summary>
        protected NodeWithoutResult(string name, TBlackboard blackboard)
            :base(name, blackboard)
        {

        }

        public NodeWithoutResult(string name, TBlackboard blackboard, CreateRequestWithoutResult<TBlackboard> creator)
            :this(name, blackboard)
        {
            _creator = creator;
        }

        //Create new transition between this and certain node
        public TransitionWithoutData<TBlackboard> AddTransition(INodeWithoutEnterData node)
        {
            var transition = new TransitionWithoutData<TBlackboard>(this, node, Blackboard);
            Connect.Transitions.Add(transition);
            return transition;
        }

        public void PrepareNewRequest()
        {
            // Replaces any earlier request, so a node visited again runs a fresh request rather
            // than the finished one.
            CurrentRequest = CreateRequest();
            OnRequestCreated();
        }

        protected virtual IAsyncRequest CreateRequest()
        {
            return _creator(Blackboard);
        }
    }
}
