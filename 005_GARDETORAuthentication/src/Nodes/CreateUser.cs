/*
 * Graph node that asks the server to create a user from the auto-create settings. On success it
 * stores the returned enter info on the auth process and tells the blackboard which nickname was
 * used.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Settings;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Authentication.Nodes
{
    public class CreateUser : NodeWithExitData<AuthBlackboard, RequestAnswer<EnterInfo>>
    {
        public CreateUser(string name, AuthBlackboard blackboard) : base(name, blackboard)
        {
        }
        
        protected override IAsyncRequest<RequestAnswer<EnterInfo>> CreateRequest()
        {
            AutoCreateUserParameters config = Blackboard.Service.Settings.CreateUserParams;
            var isGuest = config.IsGuest;
            var nick = config.Nickname;
            var isTest = config.IsTest;

            // Outside test mode, an account controller that is present supplies the name instead
            // of the configured nickname; test users keep the configured one.
            if(!isTest && Blackboard.AuthProcess.AccountController != null)
                nick = Blackboard.AuthProcess.AccountController.GetUserName();

            var request = Blackboard.Service.Builder.CreateUser(isGuest, nick, isTest);
            
            request.AddStateChangedHandler((r) => 
            {
                var answer = (RequestAnswer<EnterInfo>) r.Data;
                Blackboard.AuthProcess.CurrentEnterInfo = answer.Data;
                // Passes the nick that was sent, which may be null or empty, since the builder
                // then leaves the nick key out.
                Blackboard.OnUserCreated(nick);
            }, AsyncRequestFinishResult.SUCCESS);    
            
            return request;       
        }
    }
}
