using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

public class StoreItems
{
    public int id;
    public string title;
    public int itemId;
    public int defaultItemId;
    public int upgradeForItemId;
    public int groupItemId;
    public int maxCnt;
    public bool single;
    public bool hidden;
    public bool showIfPresence;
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
}
