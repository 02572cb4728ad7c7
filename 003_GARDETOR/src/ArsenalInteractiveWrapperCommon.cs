/*
 * Concrete arsenal wrapper that uses the same serialized item prefab for every entry, whatever its
 * content.
 */
using UnityEngine;

public class ArsenalInteractiveWrapperCommon : ArsenalInteractiveWrapper
{
    [SerializeField]
    private ArsenalInteractiveItem _itemPrefab;

    protected override ArsenalInteractiveItem GetInteractiveItemPrefab(ArsenalMetaItem metaContent)
    {
        return _itemPrefab;
    }
}
