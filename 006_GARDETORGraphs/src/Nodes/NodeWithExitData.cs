/*
 * A node that needs no input and produces a typed result. Each PrepareNewRequest builds a new
 * request from the blackboard. It also hooks that request so that, on success, its Data becomes
 * ExitData for outgoing transitions and conditions.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.Graphs.Nodes
{
    public class NodeWithExitData<TBlackboard, TExitData> : NodeWithExitDataBase<TBlackboard, TExitData>, INodeWithoutEnterData
    {
        private readonly CreateRequestWithResult<TBlackboard, TExitData> _creator;

        /// <summary>
        /// Leaves _creator null, so a subclass using this constructor must override CreateRequest.
        /// </summary>
        protected NodeWithExitData(string name, TBlackboard blackboard)
            : base(name, blackboard)
        {

        }

        public NodeWithExitData(string name, TBlackboard blackboard, CreateRequestWithResult<TBlackboard, TExitData> creator)
            : this(name, blackboard)
        {
            _creator = creator;
        }

        public void PrepareNewRequest()
        {
            CurrentRequest = CreateRequest();
            // ExitData only changes on success. Data is cast to TExitData, so a request returning
            // another type throws in this handler.
            CurrentRequest.AddStateChangedHandler(request => ExitData = (TExitData)request.Data, AsyncRequestFinishResult.Succeeded);
            OnRequestCreated();
        }
        protected virtual IAsyncRequest<TExitData> CreateRequest()
        {
            return _creator(Blackboard);
        }
    }
}
