using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Item qualities as the item views show them.
/// </summary>
public static class ItemQualityUtility
{
    /// <summary>
    /// The content's qualities in their sort order.
    /// </summary>
    public static List<ItemQualities> GetAllQualities()
    {
        return ContentMap.Instance.itemQualities.GetObjects().OrderBy(quality => quality.sort).ToList();
    }

    public static bool CompareItemQualities(ItemQualities a, ItemQualities b)
    {
        return a != null && b != null && a.code == b.code;
    }

    /// <summary>
    /// The quality's name as the heading of a group of skins: its title in the content.
    /// </summary>
    public static string GetLocalizedNameForSkinsKind(ItemQualities quality)
    {
        return quality.title;
    }

    /// <summary>
    /// Puts the item's flat picture (its lock picture when locked) on the texture, fitted inside
    /// maxSize with its proportions.
    /// </summary>
    public static void LoadFlatTexture(MetaItem item, UITexture texture, bool locked, Vector2 maxSize)
    {
        string picture = locked ? item.Item.pictureLockAssetName : item.Item.pictureAssetName;
        evbenia.ImageLoader.SetImage(texture, picture, customSize: maxSize, keepAspect: true);
    }
}
