/*
 * Graph node with no entry or exit data that opens a socket connection from the service settings
 * and the CurrentEnterInfo that Enter or CreateUser set on success.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class Connect : NodeWithoutResult<AuthBlackboard>
    {
        public Connect(string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }

        protected override IAsyncRequest CreateRequest()
        {
            return new SocketConnectRequest(Blackboard.Service.Settings, Blackboard.AuthProcess.CurrentEnterInfo);
        }
    }
}
