/*
 * Node that fetches the account for the current cookies and writes the answer's Data into
 * AuthProcess.Account once the request finishes.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class GetUsers : NodeWithExitData<AuthBlackboard, RequestAnswer<Info.AccountInfo>>
    {

        public GetUsers(string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }

        protected override IAsyncRequest<RequestAnswer<Info.AccountInfo>> CreateRequest()
        {
            var request = Blackboard.Service.Builder.GetCurrentCookiesAccount();

            request.AddStateChangedHandler(r =>
            {
                // Runs on any finish result and assigns Data without checking NoError.
                Blackboard.AuthProcess.Account = ((RequestAnswer<Info.AccountInfo>)r.Data).Data;
            }, AsyncRequestFinishResult.InAnyCase);

            return request;
        }
    }
}
