using GARDETOR.GOB.Codegen;

/// <summary>
/// The user's money. Each money type (by its code: 1 the game money, 2 the real money) is an item
/// that the user holds in the bag, and is sold in the bank, the store group the type names.
/// </summary>
public class UserMoneyController
{
    public const int GameMoney = 1;
    public const int RealMoney = 2;

    private static readonly UserMoneyController _instance = new UserMoneyController();

    public static UserMoneyController Get
    {
        get { return _instance; }
    }

    public MoneyTypes GetMoneyType(int code)
    {
        return ContentMap.Instance.moneyTypesStorage.GetObjects().Find(money => money.code == code);
    }

    public int GetMoney(int code)
    {
        MoneyTypes money = GetMoneyType(code);
        return money == null ? 0 : GetDetailMoney(money.itemId);
    }

    public int GetGameMoney()
    {
        return GetMoney(GameMoney);
    }

    public int GetRealMoney()
    {
        return GetMoney(RealMoney);
    }

    /// <summary>
    /// How much the user holds of the money item.
    /// </summary>
    public int GetDetailMoney(int moneyItemId)
    {
        return UserItemsController.Get.GetUserItemCount(moneyItemId, UserItemsController.Bag);
    }

    /// <summary>
    /// The bank's store group of the money type; null without one.
    /// </summary>
    public StoreGroups GetBankGroup(int code)
    {
        MoneyTypes money = GetMoneyType(code);
        return money == null ? null : ContentMap.Instance.storeGroups.GetObjectByKey(money.storeGroupId);
    }
}
