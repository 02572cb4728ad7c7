/*
 * Graph node that sends a token check for the string it receives. Only when the request finishes
 * with SUCCESS does it store the account from the answer on the shared auth process state; the
 * answer also becomes the node's exit data.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class CheckToken : NodeWithEnterAndExitData <string, AuthBlackboard, RequestAnswer<AccountInfo>>
    {
        public CheckToken (string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }

        protected override IAsyncRequest<RequestAnswer<AccountInfo>> CreateRequest (string tokenString)
        {
            var request = Blackboard.Service.Builder.CheckToken(tokenString);
            request.AddStateChangedHandler((r) => 
                Blackboard.AuthProcess.Account = ((RequestAnswer<AccountInfo>) r.Data).Data, 
                    AsyncRequestFinishResult.SUCCESS);
            return request;
        }
    }
}
