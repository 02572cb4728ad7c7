/*
 * A payment position's record: its price, titles, bundles, item ids, store group, sort order, and
 * the flags, assets and texts that decide how it is shown in the bank and in offers.
 */
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

public class PaymentPositions
{
    public int id;
    public string titleDiscount;
    public string title;
    public string storeTitle;
    public Dictionary<string, string> bundles;
    public int price;
    public int order;
    public bool smallShopCase;
    public string salePromoText;
    public string imageBgAssetName;
    public bool bestDeal;
    public string description;
    public string descriptionList;
    public int variationId;
    public string buttonText;
    public bool bestInBank;
    public string numericColorText;
    public Dictionary<int, int> itemIds;
    public string bgAssetName;
    public string backgroundColor;
    public int timerBuff;
    /// <summary>
    /// The bank and the offers have separate hide flags, so a position can be hidden in one and
    /// shown in the other.
    /// </summary>
    public bool hideInBank;
    public bool hideInOffers;
    public string descriptionPercent;
    public int offerCollageLink;
    public bool promotionInApp;
    public int storeGroupId;
    public JsMethod visibleCondition;
}
