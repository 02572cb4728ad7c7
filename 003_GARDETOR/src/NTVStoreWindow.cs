using GARDETOR.GOB.Store;

/// <summary>
/// The banks: the store groups that sell the game money and the real money, shown in the store
/// window.
/// </summary>
public static class NTVStoreWindow
{
    public static void ShowGunbaksBankWindow()
    {
        ShowBank(UserMoneyController.GameMoney);
    }

    public static void ShowRealBankWindow()
    {
        ShowBank(UserMoneyController.RealMoney);
    }

    private static void ShowBank(int moneyCode)
    {
        StoreGroups bank = UserMoneyController.Get.GetBankGroup(moneyCode);
        if (bank == null)
        {
            Logs.Add("NTVStoreWindow: no bank for money " + moneyCode, LoggerLevel.WARNING);
            return;
        }
        HalloStoreWindow.Show(new HalloStoreWindowParams(new StoreGroupViewModel(bank), false));
    }
}
