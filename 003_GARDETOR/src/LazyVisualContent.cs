using PrideRen.EventModel;

/// <summary>
/// The changes that the arsenal's views follow: the user's attributes, the weapon slot and the
/// weapons (relayed from the global events by an <see cref="NTVArsenalEventHandler"/>).
/// </summary>
public class LazyVisualContent
{
    public readonly CompositeEvent<UserData> UserAttrChanged = new CompositeEvent<UserData>();
    public readonly CompositeEvent<bool> WeaponSlotChanged = new CompositeEvent<bool>();
    public readonly CompositeEvent<MetaItem> WeaponChanged = new CompositeEvent<MetaItem>();

    private readonly NTVArsenalEventHandler _events = new NTVArsenalEventHandler();

    public LazyVisualContent()
    {
        _events.UserAttrChanged += UserAttrChanged.Publish;
        _events.WeaponSlotChanged += () => WeaponSlotChanged.Publish(true);
        _events.WeaponChanged += WeaponChanged.Publish;
        _events.Init();
    }
}
