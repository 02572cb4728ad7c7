/// <summary>
/// Insignia: an owned one is put on; the lobby hero does not show them.
/// </summary>
public class InteractiveItemInsigniaHandler : IInteractiveItemHandler
{
    public void ApplyOnClick(ArsenalInteractiveItem item)
    {
        MetaItem metaItem = item.Item.MetaItem;
        if (metaItem.IsOwned)
        {
            UserItemsController.Get.EquipItem(metaItem.UserItem);
        }
    }

    public bool ApplyOnClose(ArsenalInteractiveItem item)
    {
        return true;
    }

    public void Reset()
    {
    }
}
