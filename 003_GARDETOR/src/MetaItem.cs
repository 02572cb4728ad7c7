using System;
using System.Collections.Generic;
using System.Linq;
using Core.OptionalNamespace;
using PrideRen.EventModel;
using PrideRen.NetModule.StreamLuasrv;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The skin a skin entry stands for, on the item that wears it.
/// </summary>
public class MetaItemSkinContext
{
    public MetaItem currentItem;
    public ItemSkins currentSkin;
}

/// <summary>
/// One item as the screens show and sell it: its template, the user's item of it (if held), the
/// store offer or payment position that sells it, and its grades with their skills.
/// </summary>
public class MetaItem
{
    public MetaItem(UserItemData userItem)
    {
        UserItem = userItem;
        Item = userItem.Item;
    }

    public MetaItem(StoreItems storeItem)
        : this(ContentMap.Instance.itemsStorage.GetObjectByKey(storeItem.itemId))
    {
        StoreItem = storeItem;
    }

    public MetaItem(Items item)
    {
        Item = item;
        UserItem = item == null ? null : UserItemsController.Get.GetUserItemDataByItemId(item.id);
    }

    /// <summary>
    /// A position bought with real money through the platform's store.
    /// </summary>
    public MetaItem(PaymentPositions paymentPosition)
    {
        PaymentPosition = paymentPosition;
    }

    /// <summary>
    /// A skin of the item: owned when the item has it.
    /// </summary>
    public MetaItem(MetaItem item, ItemSkins skin)
    {
        UserItem = item.UserItem;
        Skin = skin;
    }

    public Items Item { get; private set; }
    public UserItemData UserItem { get; private set; }
    public StoreItems StoreItem { get; private set; }
    public PaymentPositions PaymentPosition { get; private set; }
    public ItemSkins Skin { get; private set; }
    public MetaItemSkinContext SkinContext { get; set; }

    public bool IsOwned
    {
        get { return UserItem != null && (Skin == null || UserItem.skins != null && UserItem.skins.ContainsKey(Skin.id)); }
    }

    public int TemplateID
    {
        get { return Item == null ? 0 : Item.id; }
    }

    /// <summary>
    /// The user's item id; null when not held.
    /// </summary>
    public string InstanceID
    {
        get { return UserItem == null ? null : UserItem.id; }
    }

    public string Title
    {
        get { return Item != null ? Item.title : PaymentPosition != null ? PaymentPosition.title : Skin != null ? Skin.title : null; }
    }

    /// <summary>
    /// The offer's own title in the store, else the title.
    /// </summary>
    public string TitleStore
    {
        get
        {
            string title = StoreItem != null ? StoreItem.title : PaymentPosition != null ? PaymentPosition.storeTitle : null;
            return string.IsNullOrEmpty(title) ? Title : title;
        }
    }

    public string HUDIcon
    {
        get { return Item == null ? null : Item.hudAssetName; }
    }

    public string DropIcon
    {
        get { return Item == null ? null : Item.dropAssetName; }
    }

    public ItemQualities Quality
    {
        get { return Item != null ? Item.Quality : Skin != null ? ContentMap.Instance.itemQualities.GetObjectByKey(Skin.quality) : null; }
    }

    /// <summary>
    /// What the offer costs: money item id to amount; empty for a payment position.
    /// </summary>
    public Dictionary<int, int> Cost
    {
        get { return StoreItem == null || StoreItem.cost == null ? new Dictionary<int, int>() : StoreItem.cost; }
    }

    /// <summary>
    /// The price as the store shows it: each cost's amount and money, or a position's real price
    /// (in cents).
    /// </summary>
    public string PriceText
    {
        get
        {
            return PaymentPosition != null ? Lang.Format("window.store.price.real", PaymentPosition.price / 100.0)
                : CostText(Cost);
        }
    }

    /// <summary>
    /// Each cost's amount and money item title: "50 Credits, 2 Gold".
    /// </summary>
    public static string CostText(Dictionary<int, int> cost)
    {
        return string.Join(", ", cost.Select(price => price.Value + " " + ContentMap.Instance.itemsStorage.GetObjectByKey(price.Key)?.title));
    }

    public int GradeNumber
    {
        get { return UserItem == null ? 0 : UserItem.gradeId; }
    }

    public int MaxGradeNumber
    {
        get { return Grades.Count == 0 ? 0 : Grades.Max(grade => grade.grade); }
    }

    /// <summary>
    /// The item's grades, lowest first.
    /// </summary>
    public List<ItemGrades> Grades
    {
        get { return ContentMap.Instance.itemGrades.GetObjects().Where(grade => grade.itemId == TemplateID).OrderBy(grade => grade.grade).ToList(); }
    }

    /// <summary>
    /// The skills at the item's grade, by skill code.
    /// </summary>
    public Dictionary<string, double> VisualSkills
    {
        get { return SkillsAt(GradeNumber); }
    }

    public Dictionary<string, double> NextVisualSkills
    {
        get { return SkillsAt(GradeNumber + 1); }
    }

    /// <summary>
    /// The skills at each grade, lowest first.
    /// </summary>
    public Dictionary<ItemGrades, Dictionary<string, double>> AllVisualSkills
    {
        get { return Grades.ToDictionary(grade => grade, grade => SkillsAt(grade.grade)); }
    }

    /// <summary>
    /// The item's own skills with those of each grade up to this one laid over them.
    /// </summary>
    public Dictionary<string, double> SkillsAt(int gradeNumber)
    {
        var skills = Item == null || Item.skills == null ? new Dictionary<string, double>() : new Dictionary<string, double>(Item.skills);
        foreach (ItemGrades grade in Grades.Where(grade => grade.grade <= gradeNumber && grade.skills != null))
        {
            foreach (var skill in grade.skills)
            {
                skills[skill.Key] = skill.Value;
            }
        }
        return skills;
    }

    /// <summary>
    /// Store lists show offers in their content order.
    /// </summary>
    public static int SimpleCompare(MetaItem a, MetaItem b)
    {
        return a.Order.CompareTo(b.Order);
    }

    private int Order
    {
        get { return StoreItem != null ? StoreItem.order : PaymentPosition != null ? PaymentPosition.order : Item != null ? Item.order : 0; }
    }

    /// <summary>
    /// Whether the user holds the money that the cost (money item id to amount) asks.
    /// </summary>
    public static bool CheckMoneyCost(Dictionary<int, int> cost)
    {
        return cost == null || cost.All(price => UserMoneyController.Get.GetDetailMoney(price.Key) >= price.Value);
    }

    /// <summary>
    /// Buys one: a store offer after the user confirms it (unless the offer skips that), a payment
    /// position through the platform's store. onBought runs once the purchase is through.
    /// </summary>
    public static void ExecutePurchaseSequence(MetaItem item, Action onBought = null)
    {
        if (item.StoreItem == null || item.StoreItem.skipConfirmWindow)
        {
            item.Buy(1, onBought);
            return;
        }
        BasicInfoWindow.ShowTwo(Lang.Text("window.store.buy.title"), Lang.Format("window.store.buy.text", item.TitleStore, item.PriceText),
            Lang.Text("window.infoWindow.okButton"), () => item.Buy(1, onBought), Lang.Text("window.infoWindow.cancelButton"), null, true, true);
    }

    /// <summary>
    /// Buys count of the item from the store, with the money the user holds; with too little the
    /// bank's offer of the money that lacks is shown instead.
    /// </summary>
    public void TryBuy(int count)
    {
        Buy(count, null);
    }

    /// <summary>
    /// Puts the skin's item back to its standard look.
    /// </summary>
    public void ReplaceStandard()
    {
        new SkinItemLuasrvCommand(SkinContext.currentItem.InstanceID, null).PrepareAndSend();
    }

    private void Buy(int count, Action onBought)
    {
        if (PaymentPosition != null)
        {
            BuyForRealMoney(onBought);
            return;
        }
        StoreItems storeItem = StoreItem ?? StoreItemsControllerNeo.Get.GetValidStoreItemByItemId(TemplateID);
        if (storeItem == null || !StoreItemsControllerNeo.IsValid(storeItem))
        {
            Logs.Add("MetaItem: no offer of " + Title + " to buy", LoggerLevel.WARNING);
            return;
        }
        var cost = (storeItem.cost ?? new Dictionary<int, int>()).ToDictionary(price => price.Key, price => price.Value * count);
        if (!CheckMoneyCost(cost))
        {
            OfferMoney(cost);
            return;
        }
        var command = new StoreBuyItemLuasrvCommand { items = new Dictionary<string, int> { { storeItem.id.ToString(), count } }, onScreenItemId = InstanceID };
        command.PrepareAndSend(answer => onBought?.Invoke(), BasicInfoWindow.ShowServerError);
    }

    private static void OfferMoney(Dictionary<int, int> cost)
    {
        int lacking = cost.First(price => UserMoneyController.Get.GetDetailMoney(price.Key) < price.Value).Key;
        bool real = UserMoneyController.Get.GetMoneyType(UserMoneyController.RealMoney)?.itemId == lacking;
        List<MetaItem> bank = real ? LazyContent.Get.BankCashReal : LazyContent.Get.BankCashSoft;
        if (bank.Count > 0)
        {
            NTVBankThinInfoWindow.Show(bank[0]);
        }
    }

    /// <summary>
    /// The platform's store sells the position's product for this platform (its bundles by
    /// provider code); a paid purchase is published (GameServicesInAppPurchasedEvent) and reported to
    /// the game server, which credits it.
    /// </summary>
    private void BuyForRealMoney(Action onBought)
    {
        IPlatformStore store = PlatformStore.Current;
        string productId;
        if (PaymentPosition.bundles == null || !PaymentPosition.bundles.TryGetValue(store.ProviderCode, out productId))
        {
            Logs.Add("MetaItem: no product for " + store.ProviderCode + " in position " + PaymentPosition.id, LoggerLevel.WARNING);
            return;
        }
        store.TryBuy(productId, result => result.Match(
            error => BasicInfoWindow.ShowServerError(Lang.Text("window.store.payment_failed")),
            paid =>
            {
                GameProductInfo product = store.GetProductInfo(productId);
                GlobalEvents.GetEvent<GameServicesInAppPurchasedEvent>().Publish(new GameServicesInAppPurchasedEvent.Args
                {
                    price = product.price, priceCurrencyCode = product.priceCurrencyCode, productId = productId, orderId = product.orderId
                });
                var payment = new Dictionary<string, TreeNode>
                {
                    { "cmd", new TreeNode(store.PaymentCommand()) },
                    { "positionId", new TreeNode(PaymentPosition.id) },
                    { "productId", new TreeNode(productId) },
                };
                StreamLuasrv.Get.Send(new TreeNode(payment), answer => onBought?.Invoke(), BasicInfoWindow.ShowServerError);
            }));
    }
}
