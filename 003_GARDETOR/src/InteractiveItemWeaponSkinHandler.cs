using PrideRen.EventModel;

/// <summary>
/// Weapon skins: a skin the weapon has is put on it; the lobby hero's weapon shows the chosen one,
/// which stays after the panel closes only if the weapon has it.
/// </summary>
public class InteractiveItemWeaponSkinHandler : IInteractiveItemHandler
{
    public void ApplyOnClick(ArsenalInteractiveItem item)
    {
        MetaItemSkinContext context = item.Item.MetaItem.SkinContext;
        if (item.Item.MetaItem.IsOwned)
        {
            new SkinItemLuasrvCommand(context.currentItem.InstanceID, context.currentSkin.id).PrepareAndSend();
        }
        GlobalEvents.GetEvent<LobbyHeroPreviewWeaponSkinEvent>().Publish(context.currentSkin);
    }

    public bool ApplyOnClose(ArsenalInteractiveItem item)
    {
        return item.Item.MetaItem.IsOwned;
    }

    public void Reset()
    {
    }
}
