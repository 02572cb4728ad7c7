using GARDETOR.GOB.Codegen;

/// <summary>
/// The players' looks.
/// </summary>
public class SkinController
{
    private static readonly SkinController _instance = new SkinController();

    public static SkinController Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// The avatar a player who chose none has (Settings.defaultAvatar).
    /// </summary>
    public Items GetDefaultAvatarItem()
    {
        return ItemsController.Get.GetItem(ContentMap.Instance.settings.Value.defaultAvatar);
    }

    /// <summary>
    /// The picture of the player's avatar: the avatar item's, else the hero skin's icon, else the
    /// default avatar's.
    /// </summary>
    public static string GetPlayerAvatar(int avatarId, int skinId)
    {
        Items avatar = ItemsController.Get.GetItem(avatarId);
        ItemSkins skin = ContentMap.Instance.itemSkins.GetObjectByKey(skinId);
        if (avatar == null && skin != null)
        {
            return skin.iconAssetName;
        }
        return (avatar ?? Get.GetDefaultAvatarItem()).pictureAssetName;
    }

    public static string GetPlayerAvatar(ChatDataVO player)
    {
        return GetPlayerAvatar(player.avatarId, 0);
    }
}
