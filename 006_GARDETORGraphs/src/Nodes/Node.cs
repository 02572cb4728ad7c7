/*
 * Contracts for graph nodes. Every node exposes a request, its outgoing connection and its error
 * policy. The sub-interfaces say whether preparing the next request needs input data and whether
 * the node exposes a typed result. Transitions rely on these to prepare the target node before the
 * crawler starts it.
 */
using GARDETOR.AsyncRequests;

namespace GARDETOR.Graphs.Nodes
{
    public interface INode
    {
        string Name { get; }
        IAsyncRequest CurrentRequest { get; }
        Connection Connect { get; }
        bool HasConnection { get; }
        /// <summary>
        /// When true, the crawler records this node's failure and continues instead of failing.
        /// </summary>
        bool IgnoreErrors { get; set; }
    }

    public interface INodeWithEnterData<TEnterData> : INode
    {
        void PrepareNewRequest(TEnterData enterData);
    }

    public interface INodeWithExitData<TExitData> : INode
    {
        TExitData ExitData { get; }
    }

    public interface INodeWithoutEnterData : INode
    {
        void PrepareNewRequest();
    }
}
