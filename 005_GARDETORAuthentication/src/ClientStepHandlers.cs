/*
 * Holds the client-supplied graph builder for the step that chooses a user id.
 */
using GARDETOR.Authentication.Nodes;
using GARDETOR.Graphs.Builders;

namespace GARDETOR.Authentication
{
    public class ClientStepHandlers
    {
        public IWithExitDataBuilder<AuthBlackboard, EnterData> ChooseUserId;

    }
}
