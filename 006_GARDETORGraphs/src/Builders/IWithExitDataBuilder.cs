/*
 * Contract for an object that builds a result-producing request from the blackboard alone.
 */
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.Graphs.Builders
{
    public interface IWithExitDataBuilder<TBlackboard, TExitData>
    {
        IAsyncRequest<TExitData> CreateRequest(TBlackboard blackboard);
    }
}
