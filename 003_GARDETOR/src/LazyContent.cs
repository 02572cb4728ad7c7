using System.Collections.Generic;
using GARDETOR.GOB.Store;

/// <summary>
/// Lists made from the content when they are asked for.
/// </summary>
public class LazyContent
{
    private static readonly LazyContent _instance = new LazyContent();

    public static LazyContent Get
    {
        get { return _instance; }
    }

    public LazyVisualContent LazyVisualContent { get; } = new LazyVisualContent();

    /// <summary>
    /// The video hub's feed, in content order.
    /// </summary>
    public List<PlayItem> PlayItems
    {
        get { return ContentMap.Instance.playItems.GetObjects(); }
    }

    /// <summary>
    /// The bank's offers of the game money.
    /// </summary>
    public List<MetaItem> BankCashSoft
    {
        get { return BankCash(UserMoneyController.GameMoney); }
    }

    /// <summary>
    /// The bank's offers of the real money.
    /// </summary>
    public List<MetaItem> BankCashReal
    {
        get { return BankCash(UserMoneyController.RealMoney); }
    }

    private static List<MetaItem> BankCash(int moneyCode)
    {
        StoreGroups bank = UserMoneyController.Get.GetBankGroup(moneyCode);
        return bank == null ? new List<MetaItem>() : new StoreGroupViewModel(bank).GetItems();
    }
}
