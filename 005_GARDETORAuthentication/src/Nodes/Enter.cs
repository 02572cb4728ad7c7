/*
 * Graph node that sends an enter request for the given EnterData. Only on SUCCESS does it store
 * the returned enter info as the current one, which Connect later reads; the answer also becomes
 * the node's exit data.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class Enter : NodeWithEnterAndExitData <EnterData, AuthBlackboard, RequestAnswer<EnterInfo>>
    {
        public Enter(string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }

        protected override IAsyncRequest<RequestAnswer<EnterInfo>> CreateRequest (EnterData enterData)
        {
            var request = Blackboard.Service.Builder.Enter(enterData);
            request.AddStateChangedHandler((r) => 
                Blackboard.AuthProcess.CurrentEnterInfo = ((RequestAnswer<EnterInfo>) r.Data).Data, 
                    AsyncRequestFinishResult.SUCCESS);
            return request;
        }
    }
}
