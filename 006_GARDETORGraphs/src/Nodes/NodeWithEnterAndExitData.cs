/*
 * A node that takes input data and produces a typed result. Each PrepareNewRequest builds a new
 * request from the input and the blackboard. It also hooks that request so that, on success, its
 * Data becomes this node's ExitData, for outgoing transitions and conditions to read.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.Graphs.Nodes
{
    public class NodeWithEnterAndExitData<TEnterData, TBlackboard, TExitData> : NodeWithExitDataBase<TBlackboard, TExitData>, INodeWithEnterData<TEnterData>
    {
        private CreateRequestWithResult<TEnterData, TBlackboard, TExitData> _creator;

        /// <summary>
        /// Leaves _creator null, so a subclass using this constructor must override CreateRequest.
        /// </summary>
        protected NodeWithEnterAndExitData(string name, TBlackboard blackboard)
            : base(name, blackboard)
        {

        }

        public NodeWithEnterAndExitData(string name, TBlackboard blackboard, CreateRequestWithResult<TEnterData, TBlackboard, TExitData> creator)
            : this(name, blackboard)
        {
            _creator = creator;
        }

        public void PrepareNewRequest(TEnterData enterData)
        {
            CurrentRequest = CreateRequest(enterData);
            // ExitData is only set when the request succeeds. After a failure or cancel it keeps
            // the previous run's value (default at first). Data is cast to TExitData, so a
            // mismatched type throws when the handler runs.
            CurrentRequest.AddStateChangedHandler(request => ExitData = (TExitData)request.Data, AsyncRequestFinishResult.Succeeded);
            OnRequestCreated();
        }
        protected virtual IAsyncRequest<TExitData> CreateRequest(TEnterData enterData)
        {
            return _creator(enterData, Blackboard);
        }
    }
}
