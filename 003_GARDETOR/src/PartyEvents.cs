using GARDETOR.GOB.Codegen;
using PrideRen.EventModel;

// The user's party as it changes (PartyLocator publishes these).

public class PartyCreatedEvent : CompositeEvent<UserPartyData>
{
}

public class PartyRemovedEvent : CompositeEvent
{
}

public class PartyMemberAddedEvent : CompositeEvent<PartyMember>
{
}

public class PartyMemberRemovedEvent : CompositeEvent<PartyMember>
{
}

public class PartyMemberUpdatedEvent : CompositeEvent<PartyMember>
{
}
