/*
 * A store offer: the item it sells, its cost in money items, and scripted conditions that decide
 * whether it shows and can be bought. StoreItemsControllerNeo treats an offer as valid only when
 * it is not hidden and both its visible and buy conditions hold, and the storage indexes offers by
 * itemId and groupItemId.
 */
using System.Collections.Generic;
using System.Linq;
using PrideRen.AmfModule.NewJsTree;

public class StoreItems
{
    public int id;
    public string title;
    public int itemId;
    public int defaultItemId;
    /// <summary>
    /// Zero or less marks an offer that upgrades nothing, which CheckVisibleUpgradeCond always lets
    /// through.
    /// </summary>
    public int upgradeForItemId;
    public int groupItemId;
    public int maxCnt;
    public bool single;
    public bool hidden;
    public bool showIfPresence;
    /// <summary>
    /// GetPriceType and GetPrice read only the first pair the dictionary enumerates, so any further
    /// costs are ignored by them.
    /// </summary>
    public Dictionary<int, int> cost;
    public int order;
    public bool smallShopCase;
    public string salePromoText;
    public string unlockText;
    public bool unlock;
    public string buttonName;
    public string buttonTooltip;
    public bool showInBank;
    public bool bestInBank;
    public string numericColorText;
    public int visibleAmount;
    public int alterStoreItemId;
    public bool buyConditionHideButton;
    public string descriptionList;
    public bool skipConfirmWindow;
    public string bgAssetName;
    public string storeAssetName;
    public bool isWeaponVideoAd;
    public string visibleCharacter;
    public int levelUnlock;
    public string specialButtonText;
    public int storeGroupId;
    public int offerCollageLink;
    public JsMethod visibleCondition;
    public JsMethod buyCondition;
    public JsMethod discountValue;

    public bool CheckVisibleCond()
    {
        return ElmenexHelpers.IsConditionValid(visibleCondition);
    }

    /// <summary>
    /// An upgrade shows only to those who hold the item it upgrades.
    /// </summary>
    public bool CheckVisibleUpgradeCond()
    {
        return upgradeForItemId <= 0 || UserItemsController.Get.HasUserItem(upgradeForItemId);
    }

    /// <summary>
    /// The money item the price is paid in: the first of the costs; 0 when it is free.
    /// </summary>
    public int GetPriceType()
    {
        // A null or empty cost gives 0 here and in GetPrice, so a free offer reads as type 0,
        // price 0.
        return cost == null || cost.Count == 0 ? 0 : cost.Keys.First();
    }

    public int GetPrice()
    {
        return cost == null || cost.Count == 0 ? 0 : cost.Values.First();
    }
}
