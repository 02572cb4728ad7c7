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
}
