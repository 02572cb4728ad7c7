using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Nodes;
using GARDETOR.Graphs.Builders;

namespace GARDETOR.Authentication
{
    /// <summary>
    /// The ChooseUserId step that asks nobody: the account's selected user, or, when the account
    /// names none of its users, the one that signed in last.
    /// </summary>
    public class ChooseSelectedUser : IWithExitDataBuilder<AuthBlackboard, EnterData>
    {
        public IAsyncRequest<EnterData> CreateRequest(AuthBlackboard blackboard)
        {
            AccountInfo account = blackboard.AuthProcess.Account;
            UserInfo chosen = account.Users.Find(user => user.Id == account.SelectedUserId);
            if (chosen == null)
            {
                chosen = account.Users[0];
                foreach (UserInfo user in account.Users)
                {
                    if (user.loginTime > chosen.loginTime)
                    {
                        chosen = user;
                    }
                }
            }
            return AsyncRequest<EnterData>.GetResolved(new EnterData(chosen.Id));
        }
    }
}
