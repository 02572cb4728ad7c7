using PrideRen.EventModel;

/// <summary>
/// Analytics event for group fight steps, tagged with one GroupFightEventType.
/// </summary>
public class GroupFightAnaliticsEvent : CompositeEvent<GroupFightAnaliticsEvent.Args> {
    public enum GroupFightEventType : byte {
        GroupCreated,
        UserInvited,
        ConnectToGroup,
        StartFight,
        RemoveFromGroup
    }

    public class Args {
        public int UserLevel;
        public int PartyMembers;
        public GroupFightEventType CurrentGroupFightEventType;

        /// <summary>
        /// Reads level and party size at construction, so CurrentUser must be set. Party size is 0
        /// without party data.
        /// </summary>
        public Args(GroupFightEventType groupFightEventType) {
            UserLevel = UserStorage.Get.CurrentUser.GetLevel();
            PartyMembers = UserStorage.Get.CurrentParty.Party != null
                ? UserStorage.Get.CurrentParty.Party.GetPartyMembersCount()
                : 0;
            CurrentGroupFightEventType = groupFightEventType;
        }
    }
}
