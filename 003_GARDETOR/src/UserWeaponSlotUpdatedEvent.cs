using PrideRen.EventModel;

/// <summary>
/// The user chose another weapon slot.
/// </summary>
public class UserWeaponSlotUpdatedEvent : CompositeEvent
{
}
