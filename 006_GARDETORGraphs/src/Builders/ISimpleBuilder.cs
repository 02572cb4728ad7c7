/*
 * Contract for an object that builds a node's request from the blackboard alone.
 */
using GARDETOR.AsyncRequests;

namespace GARDETOR.Graphs.Builders
{
    public interface ISimpleBuilder<TBlackboard>
    {
        IAsyncRequest CreateRequest(TBlackboard blackboard);
    }
}
