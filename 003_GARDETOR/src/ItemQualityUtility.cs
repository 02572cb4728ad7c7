using System.Collections.Generic;
using System.Linq;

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
}
