/// <summary>
/// A chat decoration content record, looked up by id through ContentMap in
/// ChatMessageVO.Decoration. It holds colours, picture asset names and links to mail, events, items
/// and ratings.
/// </summary>
public class ChatDecorations
{
    public int id;
    public string label;
    public string prefab;
    public string textColor;
    public string nickColor;
    public string pictureAsset;
    public string pictureAssetWhite;
    public string pictureAssetOpenChest;
    public string pictureAssetOpenChestWhite;
    public int mailAction;
    public bool isMailNews;
    public string mailTitle;
    public int lobbyAdvert;
    public int eventId;
    public int itemId;
    public int storeItemId;
    public string chestDescription;
    public int ratingId;
}
