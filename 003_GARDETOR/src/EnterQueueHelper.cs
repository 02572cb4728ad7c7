using PrideRen.EventModel;

public static class EnterQueueHelper
{
    /// <summary>
    /// Puts the user, with their party if they lead one, in the battle queue (any map and mode); a
    /// party member who does not lead it cannot.
    /// </summary>
    public static bool JumpToBattleAsMaster()
    {
        PartyLocator party = UserStorage.Get.CurrentParty;
        if (party.HaveParty && !party.PartyData.IsLocalPlayerLeader())
        {
            return false;
        }
        new JoinQueueLuasrvCommand(0).PrepareAndSend();
        GlobalEvents.GetEvent<SetQueueEvent>().Publish(new SetQueueArgs());
        return true;
    }
}
