/*
 * Graph node with no entry data that fails its step at once with a CreateUserException, so the
 * graph ends on a user-creation failure.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication.Exceptions;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class CreateUserError : NodeWithoutResult<AuthBlackboard>
    {
        public CreateUserError (string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }

        protected override IAsyncRequest CreateRequest ()
        {
            return AsyncRequest.GetFailed(new CreateUserException());
        }
    }
}
