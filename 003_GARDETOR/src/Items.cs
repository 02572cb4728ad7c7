using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;
using UnityEngine;

public class Items
{
    public int id;
    public string title;
    public string titleDiscount;
    public int order;
    public bool smallShopCase;
    public string salePromoText;
    public int validity;
    public int weight;
    public bool stacked;
    public Dictionary<string, double> skills;
    public Dictionary<string, double> skillsK;
    public bool noSize;
    public int slotId;
    public int kindId;
    public int classId;
    public string description;
    public string flavourDescription;
    public string artDescription;
    public bool beltPlaceable;
    public string prefab;
    public string prefabFP;
    public int tir;
    public int tier;
    public int stackSize;
    public int effectCoolDown;
    public int maxAmount;
    public int convertAmount;
    public int pieceItem;
    public int weaponSkin;
    public List<int> damageTypes;
    public int visibilityMatrix;
    public int quality;
    public string assetName;
    public string assetNameFP;
    public string pictureAssetName;
    public string pictureLockAssetName;
    public string hudAssetName;
    public string killCamAssetName;
    public string dropAssetName;
    public Dictionary<int, string> chestItemList;
    public Dictionary<int, string> chestItemListShort;
    public string numericColorText;
    public bool usable;
    public Dictionary<int, int> destroyCost;
    public string pictureSmallAssetName;
    public string storeDescription;
    public bool hideSkinCustomize;
    public bool hideSkinCustomizationBotton;
    public bool hideNotOwned;
    public List<int> perks;
    public List<string> pictureChestPreview;
    public string soundTag;
    public int fallbackSkinId;
    public string eventPicture;
    public Dictionary<string, int> parameters;
    public int partOfItemId;
    public JsMethod useCondition;
    public JsMethod fightUseCondition;
    public JsMethod instVisibleCondition;

    /// <summary>
    /// Money is held as items: those that a money type names.
    /// </summary>
    public bool isMoney()
    {
        return ContentMap.Instance.moneyTypesStorage.GetObjects().Exists(money => money.itemId == id);
    }

    public bool isWeapon()
    {
        return MetaItemVisualContentUtility.GetCategory(this) == ArsenalCategory.Weapon;
    }

    public ItemQualities Quality
    {
        get { return ContentMap.Instance.itemQualities.GetObjectByKey(quality); }
    }

    /// <summary>
    /// The colour of the item's quality; white without one.
    /// </summary>
    public Color QualityColor
    {
        get
        {
            ItemQualities itemQuality = Quality;
            return itemQuality == null || string.IsNullOrEmpty(itemQuality.color) ? Color.white : NGUIText.ParseColor(itemQuality.color);
        }
    }

    /// <summary>
    /// The quality's background sprite.
    /// </summary>
    public void SetupItemBackgroundIcon(UISprite sprite)
    {
        ItemQualities itemQuality = Quality;
        if (itemQuality != null)
        {
            sprite.spriteName = itemQuality.spriteName;
        }
    }

    /// <summary>
    /// The tier icon in the quality's tier colour.
    /// </summary>
    public void SetupItemTierIcon(UISprite sprite)
    {
        ItemQualities itemQuality = Quality;
        if (itemQuality != null && !string.IsNullOrEmpty(itemQuality.colorTier))
        {
            sprite.color = NGUIText.ParseColor(itemQuality.colorTier);
        }
    }

    /// <summary>
    /// A chest: opening it gives what its chestItemList names.
    /// </summary>
    public bool IsChest
    {
        get { return chestItemList != null && chestItemList.Count > 0; }
    }

    /// <summary>
    /// What destroying the item comes to (the keys a chest takes, what a refund of it pays back):
    /// item to count, from destroyCost.
    /// </summary>
    public Dictionary<Items, int> DestroyCost
    {
        get
        {
            var cost = new Dictionary<Items, int>();
            foreach (var price in destroyCost ?? new Dictionary<int, int>())
            {
                Items item = ContentMap.Instance.itemsStorage.GetObjectByKey(price.Key);
                if (item != null)
                {
                    cost[item] = price.Value;
                }
            }
            return cost;
        }
    }

    /// <summary>
    /// The title in its quality's colour ([RRGGBB]..[-] markup).
    /// </summary>
    public string TitleColored
    {
        get { return "[" + NGUIText.EncodeColor(QualityColor) + "]" + title + "[-]"; }
    }
}
