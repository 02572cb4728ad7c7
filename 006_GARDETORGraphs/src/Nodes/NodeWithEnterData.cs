/*
 * A node that needs input data but produces no typed result. Each PrepareNewRequest builds a new
 * request from the given data and the blackboard. Its outgoing transitions can only lead to nodes
 * that need no input, because it has no exit data to pass on.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Graphs.Transitions;

namespace GARDETOR.Graphs.Nodes
{
    public class NodeWithEnterData<TEnterData, TBlackboard>: NodeBase<TBlackboard>, INodeWithEnterData<TEnterData>
    {
        private readonly CreateRequestWithoutResult<TEnterData, TBlackboard> _creator;

        /// <summary>
        /// Leaves _creator null, so a subclass using this constructor must override CreateRequest.
        /// </summary>
        protected NodeWithEnterData(string name, TBlackboard blackboard)
            :base(name, blackboard)
        {

        }

        public NodeWithEnterData(string name, TBlackboard blackboard, CreateRequestWithoutResult<TEnterData, TBlackboard> creator)
            : this(name, blackboard)
        {
            _creator = creator;
        }

        /// <summary>
        /// Returns the transition so the caller can attach a blackboard condition to it.
        /// </summary>
        public TransitionWithoutData<TBlackboard> AddTransition(INodeWithoutEnterData node)
        {
            var transition = new TransitionWithoutData<TBlackboard>(this, node, Blackboard);
            Connect.Transitions.Add(transition);
            return transition;
        }

        public void PrepareNewRequest(TEnterData enterData)
        {
            // Replaces any earlier request, so the crawler always starts the one built for this
            // visit.
            CurrentRequest = CreateRequest(enterData);
            OnRequestCreated();
        }
        protected virtual IAsyncRequest CreateRequest(TEnterData enterData)
        {
            return _creator(enterData, Blackboard);
        }
    }
}
