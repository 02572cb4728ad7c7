/// <summary>
/// String tags that name sound collections: none, plain click, locked and purchase clicks, gaining
/// bucks or gold, and crafting weapons or cloth. Each value is its constant's name in lowercase
/// with underscores.
/// </summary>
public static class SoundCollectionTags
{
    public const string None = "none";

    public const string Click = "click";

    public const string ClickLock = "click_lock";
    public const string ClickPurchase = "click_purchase";
    public const string GetBucks = "get_bucks";
    public const string GetGold = "get_gold";

    public const string CraftWeapon = "craft_weapon";
    public const string CraftCloth = "craft_cloth";
}
