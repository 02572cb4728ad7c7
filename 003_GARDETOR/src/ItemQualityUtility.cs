using UnityEngine;

/// <summary>
/// Item pictures as the quality-framed item views show them.
/// </summary>
public static class ItemQualityUtility
{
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
