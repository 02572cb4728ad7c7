/*
 * Graph node that logs the error text and raw response of a failed enter answer at ERROR level,
 * then resolves its request, so unlike AuthError the graph step completes without failing.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class EnterError : NodeWithEnterData <RequestAnswer<EnterInfo>, AuthBlackboard>
    {
        public EnterError (string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }

        protected override IAsyncRequest CreateRequest (RequestAnswer<EnterInfo> enterData)
        {
            var request = new AsyncRequest();

            request.SetMainProcess((r) => 
            {
                Logs.Add(string.Format("Enter error: {0}", enterData.Error), enterData.ResponseData, LoggerLevel.ERROR);
                r.Resolve();
            });
            return request;
        }
    }
}
