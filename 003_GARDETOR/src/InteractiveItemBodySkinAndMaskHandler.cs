using PrideRen.EventModel;

/// <summary>
/// Body skins and masks: an owned one is put on; the lobby hero shows the chosen one, which stays
/// after the panel closes only if owned.
/// </summary>
public class InteractiveItemBodySkinAndMaskHandler : IInteractiveItemHandler
{
    public void ApplyOnClick(ArsenalInteractiveItem item)
    {
        MetaItem metaItem = item.Item.MetaItem;
        if (metaItem.IsOwned)
        {
            UserItemsController.Get.EquipItem(metaItem.UserItem);
        }
        GlobalEvents.GetEvent<LobbyHeroPreviewItemEvent>().Publish(metaItem);
    }

    public bool ApplyOnClose(ArsenalInteractiveItem item)
    {
        return item.Item.MetaItem.IsOwned;
    }

    public void Reset()
    {
    }
}
