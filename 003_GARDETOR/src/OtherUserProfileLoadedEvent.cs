using System.Collections.Generic;
using PrideRen.EventModel;

/// <summary>
/// Another player's profile was shown: what the character preview shows of them.
/// </summary>
public class OtherUserProfileLoadedEvent : CompositeEvent<OtherUserProfileLoadedEventArgs>
{
}

public class OtherUserProfileLoadedEventArgs
{
    public int skinId;
    public List<MetaItem> metaItems;
    public int currentWeaponSlot;
}
