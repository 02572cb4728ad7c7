/*
 * Contract for an object that builds a result-producing request from input data and the
 * blackboard.
 */
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.Graphs.Builders
{
    public interface IWithEnterAndExitDataBuilder<TEnterData, TBlackboard, TExitData>
    {
        IAsyncRequest<TExitData> CreateRequest(TEnterData enterData, TBlackboard blackboard);
    }
}
