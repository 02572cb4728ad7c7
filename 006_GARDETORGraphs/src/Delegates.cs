/*
 * Signatures for the request factories behind the four node kinds. They differ in whether the
 * factory takes input data, and in whether its request returns a typed result.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.Graphs
{
    /// <summary>
    /// Returns a typed request, so the node can store its result as ExitData.
    /// </summary>
    public delegate IAsyncRequest<TExitData> CreateRequestWithResult<TBlackboard, TExitData> (TBlackboard blackboard);
    public delegate IAsyncRequest<TExitData> CreateRequestWithResult<TEnterData, TBlackboard, TExitData> (TEnterData enterData, TBlackboard blackboard);

    public delegate IAsyncRequest CreateRequestWithoutResult<TBlackboard>(TBlackboard blackboard);
    public delegate IAsyncRequest CreateRequestWithoutResult<TEnterData, TBlackboard>(TEnterData enterData, TBlackboard blackboard);
}
