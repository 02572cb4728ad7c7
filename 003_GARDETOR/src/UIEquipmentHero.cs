using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby hero wearing the user's equipment.
/// </summary>
public class UIEquipmentHero : MonoBehaviour
{
    /// <summary>
    /// The weapon of the slot among the worn items, or null.
    /// </summary>
    public static MetaItem GetWeaponMetaItem(int slotId, List<MetaItem> wornItems)
    {
        return wornItems.Find(item => item.Item != null && item.Item.slotId == slotId);
    }
}
