/*
 * Contract for an object that builds a node's request from input data and the blackboard.
 */
using GARDETOR.AsyncRequests;

namespace GARDETOR.Graphs.Builders
{
    public interface IWithEnterDataBuilder<TEnterData, TBlackboard>
    {
        IAsyncRequest CreateRequest(TEnterData enterData, TBlackboard blackboard);
    }
}
