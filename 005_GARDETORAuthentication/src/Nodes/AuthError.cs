/*
 * Graph node that takes an error message as entry data and fails its step at once with a request
 * carrying an AuthException built from that message.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication.Exceptions;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class AuthError : NodeWithEnterData<string, AuthBlackboard>
    {
        public AuthError (string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }

        protected override IAsyncRequest CreateRequest (string error)
        {
            return AsyncRequest.GetFailed(new AuthException(error));
        }
    }
}
