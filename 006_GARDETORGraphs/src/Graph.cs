/*
 * Builds nodes that all share this graph's blackboard. There is one factory per node kind,
 * matching the four request-creator delegates. Each builder-interface overload passes the
 * interface's CreateRequest as a method group. It then goes through the matching delegate
 * overload, so both styles build the same node type. No request is created here. A node only gets
 * a request when PrepareNewRequest is called on it, either by a caller for the start node or by a
 * transition for the nodes after it.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Graphs.Builders;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Graphs
{
    public class Graph<TBlackboard>
    {
        /// <summary>
        /// Handed to every node created here, and used by those nodes to create their requests.
        /// </summary>
        public TBlackboard Blackboard { get; }

        public Graph(TBlackboard blackboard)
        {
            Blackboard = blackboard;
        }

        /// <summary>
        /// The node's factory returns the result of AsyncRequest.GetResolved(). It does no work of
        /// its own, which suits start, join or end points.
        /// </summary>
        public NodeWithoutResult<TBlackboard> CreateEmpty(string name)
        {
            return CreateNode(name, EmptyRequestCreator);
        }

        public NodeWithoutResult<TBlackboard> CreateNode(string name, CreateRequestWithoutResult<TBlackboard> creator)
        {
            return new NodeWithoutResult<TBlackboard>(name, Blackboard, creator);
        }

        public NodeWithEnterData<TEnterData, TBlackboard> CreateNode<TEnterData>(
            string name, 
            CreateRequestWithoutResult<TEnterData, TBlackboard> creator)
        {
            return new NodeWithEnterData<TEnterData, TBlackboard>(name, Blackboard, creator);
        }

        /// <summary>
        /// Named differently from CreateNode so a typed-result factory picks the exit-data overload
        /// and not the no-result one.
        /// </summary>
        public NodeWithExitData<TBlackboard, TExitData> CreateNodeWithExitData<TExitData>(
            string name, 
            CreateRequestWithResult<TBlackboard, TExitData> creator)
        {
            return new NodeWithExitData<TBlackboard, TExitData>(name, Blackboard, creator);
        }

        public NodeWithEnterAndExitData<TEnterData, TBlackboard, TExitData> CreateNodeWithExitData<TEnterData, TExitData>(
            string name,
            CreateRequestWithResult<TEnterData, TBlackboard, TExitData> creator)
        {
            return new NodeWithEnterAndExitData<TEnterData, TBlackboard, TExitData>(name, Blackboard, creator);
        }

        public NodeWithoutResult<TBlackboard> CreateNode(string name, ISimpleBuilder<TBlackboard> creator)
        {
            return CreateNode(name, creator.CreateRequest);
        }

        public NodeWithEnterData<TEnterData, TBlackboard> CreateNode<TEnterData>(string name, IWithEnterDataBuilder<TEnterData, TBlackboard> creator)
        {
            return CreateNode<TEnterData>(name, creator.CreateRequest);
        }

        public NodeWithExitData<TBlackboard, TExitData> CreateNodeWithExitData<TExitData>(string name, IWithExitDataBuilder<TBlackboard, TExitData> creator)
        {
            return CreateNodeWithExitData<TExitData>(name, creator.CreateRequest);
        }

        public NodeWithEnterAndExitData<TEnterData, TBlackboard, TExitData> CreateNodeWithExitData<TEnterData, TExitData>(string name,
            IWithEnterAndExitDataBuilder<TEnterData, TBlackboard, TExitData> creator)
        {
            return CreateNodeWithExitData<TEnterData, TExitData>(name, creator.CreateRequest);
        }

        /// <summary>
        /// Static, because it ignores the blackboard.
        /// </summary>
        private static IAsyncRequest EmptyRequestCreator(TBlackboard blackboard) =>
            AsyncRequest.GetResolved();
    }
}
