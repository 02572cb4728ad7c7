/// <summary>
/// The user's item whose skin is being looked at (the skin's wearer), for script conditions that
/// ask about the item on screen; null when no skin is.
/// </summary>
public static class MetaItemForSkin
{
    public static UserItemData SkinUserItemData;
}
