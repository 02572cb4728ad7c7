/*
 * Tests the store, bank and consumables UI against the game server that StartedGame runs, and
 * shares helpers with the other test classes. Child finds a component by path, Click sends OnClick
 * as a UI click would, Shown returns the first shown window of a type, and Player finds the
 * server's record for the signed-in user. SetBag and ServerBag write and read the server's user
 * items directly. Money is held as template 1 in the bag, so tests can set money and check
 * purchases where the server stores them.
 */
using System.Linq;
using evbenia.UI;
using GARDETOR.GOB.Store;
using PrideRen.StreamSerialization.TreeNodeContainer;
using StandInServers;
using UnityEngine;
using Xunit;

public class StoreTests
{
    public StoreTests()
    {
        Engine.Reset();
        // Each test gets its own data folder, so files saved by one test are not read by another.
        Engine.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "StoreTests", System.Guid.NewGuid().ToString("N"));
    }

    public static T Child<T>(Component root, string path)
    {
        return root.transform.Find(path).GetComponent<T>();
    }

    public static void Click(Component button)
    {
        // DontRequireReceiver avoids an error when the object has no OnClick handler.
        button.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }

    public static BaseWindow Shown(int windowType)
    {
        return WindowManager.Get.GetFirstShownWindowOfType(windowType);
    }

    public static User Player(StartedGame game)
    {
        // Matches the client's current user id against the server's user list.
        return game.State.Users.Find(user => user.Id == UserStorage.Get.CurrentUser.id);
    }

    /// <summary>
    /// The user's item with this id, as the server holds it, replaced by one of the template with
    /// this many in the bag; with none, removed.
    /// </summary>
    public static void SetBag(StartedGame game, string id, int tplId, int count)
    {
        // A count below 1 sends an empty record for the id. Otherwise the record holds the
        // template and the count in the bag.
        TreeNode record = count < 1 ? new TreeNode() : ServerState.Map(("id", id), ("tpl", ServerState.Map(("id", tplId))), ("place", ServerState.Map(("bag", count))));
        game.Game.ChangeUserData(Player(game), ServerState.Map(("userItems", ServerState.Map((id, record)))));
    }

    private static int ServerBag(StartedGame game, int tplId)
    {
        // Sums the bag counts of every item of the template, so stacks split across several items
        // count together.
        return Player(game).Data.ExtractNode("userItems").DictionaryValue.Values
            .Where(r => r.ExtractNode("tpl").ExtractInt("id") == tplId).Sum(r => r.ExtractNode("place").ExtractInt("bag"));
    }

    [Fact]
    public void ConsumablesWidgetCountsTheInventoryAndBuysOneOnClick()
    {
        using (var game = new StartedGame())
        {
            var widget = Object.Instantiate(Resources.Load<GameObject>("LobbyConsumablesWidget")).GetComponent<LobbyConsumablesWidget>();
            widget.Init(false);
            // The widget starts with 2 medkits and no grenades.
            Assert.Equal(("2", "0"), (widget.MedkitLabel.text, widget.GrenadeLabel.text));

            // Each click buys one, so both counts rise by one.
            Click(widget.GrenadeButton);
            Click(widget.MedkitButton);
            StartedGame.RunUntil(() => widget.MedkitLabel.text == "3" && widget.GrenadeLabel.text == "1");

            // Money on the client and template 1 on the server both read 560, so the two sides
            // agree.
            Assert.Equal((560, 560), (UserMoneyController.Get.GetGameMoney(), ServerBag(game, 1)));
        }
    }

    [Fact]
    public void StoreListShowsItsOffersInOrderAndBuysAfterTheConfirmationUnlessTheOfferSkipsIt()
    {
        using (var game = new StartedGame())
        {
            NTVStoreWindow.ShowRealBankWindow();
            var bank = Shown(HalloStoreWindow.windowType);
            Assert.Equal("Gold bank", Child<UILabel>(bank, "_title").text);
            // Picks the one active offer that is not the close button.
            Assert.Equal("100 gold  $1.99", bank.GetComponentsInChildren<FastAndFuriousButton>().Single(b => b.gameObject.activeSelf && b.name != "_closeButton").Title);
            Click(Child<FastAndFuriousButton>(bank, "_closeButton"));

            HalloStoreWindow.Show(new HalloStoreWindowParams(new StoreGroupViewModel(ContentMap.Instance.storeGroups.GetObjectByKey(12)), false));
            var rows = Child<UIGrid>(Shown(HalloStoreWindow.windowType), "_grid").GetComponentsInChildren<FastAndFuriousButton>();
            Assert.Equal(new[] { "Grenade  40 Credits", "Field kit  50 Credits" }, rows.Select(row => row.Title));

            // The field kit row opens a confirmation. The grenade row opens none, and the wait
            // below shows that its purchase still went through.
            Click(rows[1]);
            var confirmation = (BasicInfoWindow)WindowManager.Get.TopWindow.Window;
            Assert.Equal("Buy Field kit for 50 Credits?", confirmation.TextLabel.text);
            Click(confirmation.OkButton);
            Click(rows[0]);
            // Waits for both purchases: template 102 reaching 3 in the bag, and an item 103
            // appearing.
            StartedGame.RunUntil(() => UserItemsController.Get.GetUserItemCount(102, "bag") == 3 && UserItemsController.Get.HasUserItem(103));

            Assert.Equal(560, ServerBag(game, 1));

            var carbine = new MetaItem(UserItemsController.Get.GetUserItemDataByItemId(101));
            // Shows the carbine's fragment offers, built from item 104, in a store window.
            HalloStoreWindow.Show(new HalloStoreWindowParams(new ItemFragmentsViewModel(carbine, ContentMap.Instance.itemsStorage.GetObjectByKey(104)), false));
            var fragments = WindowManager.Get.TopWindow.Window;
            Assert.Equal("Carbine", Child<UILabel>(fragments, "_title").text);
            Assert.Equal(new[] { "50 parts  20 Gold", "10 parts  5 Gold" }, Child<UIGrid>(fragments, "_grid").GetComponentsInChildren<FastAndFuriousButton>().Select(row => row.Title));
        }
    }

    [Fact]
    public void InAFightTheConsumablesWidgetCountsTheBeltAndTheRespawnClosesTheBankOffer()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        // In a fight the widget reads its counts from the local player's belt. The grenades are
        // set after Init and still show 2, so the widget follows belt changes.
        var belt = new BeltItemsHelper();
        belt.SetBeltItem(ItemSlotType.Medkit, 3);
        TransportHelper.LocalPlayer = new TransportHelper.Player { Id = 5, beltItemsHelper = belt };
        try
        {
            var widget = Object.Instantiate(Resources.Load<GameObject>("LobbyConsumablesWidget")).GetComponent<LobbyConsumablesWidget>();
            widget.Init(true);
            belt.SetBeltItem(ItemSlotType.Grenade, 2);
            Assert.Equal((true, "3", "2"), (widget.UseFightData, widget.MedkitLabel.text, widget.GrenadeLabel.text));

            NTVBankThinInfoWindow.Show(new MetaItem(new PaymentPositions { title = "Gold" }));
            // Member 4's respawn leaves the bank offer open. Member 5, the local player's Id,
            // closes it.
            PrideRen.EventModel.GlobalEvents.GetEvent<MemberRespawnedEvent>().Publish(4);
            Assert.True(WindowManager.Get.HasWindow(NTVBankThinInfoWindow.windowType));
            PrideRen.EventModel.GlobalEvents.GetEvent<MemberRespawnedEvent>().Publish(5);
            Assert.False(WindowManager.Get.HasWindow(NTVBankThinInfoWindow.windowType));
        }
        finally
        {
            // LocalPlayer is static, so it is cleared in finally to keep this player out of later
            // tests even when an assert fails.
            TransportHelper.LocalPlayer = null;
        }
    }

    [Fact]
    public void ServerChangesOfItemsAndTasksReachTheStoragesAndTheirEvents()
    {
        using (var game = new StartedGame())
        {
            var changes = new System.Collections.Generic.List<string>();
            bool tasksUpdated = false;
            PrideRen.EventModel.GlobalEvents.GetEvent<UserItemDataChangedEvent>().Subscribe(args => changes.Add(args.UserItem.id + " " + args.EventType + " " + args.IsMoney), true);
            PrideRen.EventModel.GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Subscribe(() => tasksUpdated = true, true);

            // One flags value unequips both slots, which moves the carbine 101 into the bag.
            UserItemsController.Get.UnequipItemBySlot(ItemSlotType.Primary | ItemSlotType.Hat);
            StartedGame.RunUntil(() => UserItemsController.Get.HasUserItemInBag(101));
            Assert.Empty(UserItemsController.Get.GetMetaItemsByPlace("doll"));
            UserItemsController.Get.EquipItem(UserItemsController.Get.GetUserItemDataByItemId(101));
            // Opening item 102 takes its bag count from 2 to 1.
            TTDataHelpers.OpenChest(UserItemsController.Get.GetUserItemDataByItemId(102));
            StartedGame.RunUntil(() => UserItemsController.Get.HasUserItemEquipped(101) && UserItemsController.Get.GetUserItemCount(102, "bag") == 1);
            // Removes item 4 and the money item 2 on the server. These removals and the task's
            // completion reach the client as pushes.
            SetBag(game, "4", 102, 0);
            SetBag(game, "2", 1, 0);
            new FinishTaskLuasrvCommand(501).PrepareAndSend();
            StartedGame.RunUntil(() => tasksUpdated && UserItemsController.Get.GetUserItemData("2") == null);

            // Item 1 changes twice, once for the unequip and once for the equip. Item 4 changes
            // and is then removed, and item 2 is removed as money.
            Assert.Equal(new[] { "1 Changed False", "1 Changed False", "4 Changed False", "4 Removed False", "2 Removed True" }, changes);
            Assert.Equal(101, UserItemsController.Get.GetCurrentUserItemBySlot(ItemSlotType.Primary).itemTplId);
            // With the money item removed, game money reads 0.
            Assert.Equal(0, UserMoneyController.Get.GetGameMoney());
        }
    }

    [Fact]
    public void WithTooLittleMoneyTheBankOffersSomeAndItsRealMoneyPurchaseIsAnsweredUnpaid()
    {
        using (var game = new StartedGame())
        {
            // 30 money is too little for item 102, so TryBuy opens the bank offer instead of
            // buying.
            SetBag(game, "2", 1, 30);
            StartedGame.RunUntil(() => UserMoneyController.Get.GetGameMoney() == 30);

            new MetaItem(UserItemsController.Get.GetUserItemDataByItemId(102)).TryBuy(1);
            var offer = Child<FastAndFuriousButton>(Shown(NTVBankThinInfoWindow.windowType), "_buyButton");
            Assert.Equal("1000 credits  $0.99", offer.Title);
            Click(offer);

            var error = (BasicInfoWindow)WindowManager.Get.TopWindow.Window;
            // The real-money purchase comes back unpaid. An error replaces the offer, and neither
            // money nor item 102 changes on the server.
            Assert.Equal("The payment was not completed", error.TextLabel.text);
            Assert.False(WindowManager.Get.HasWindow(NTVBankThinInfoWindow.windowType));
            Assert.Equal((30, 2), (ServerBag(game, 1), ServerBag(game, 102)));
        }
    }

    [Fact]
    public void ABankPurchaseThatTheStorePaysReachesTheAnalyticsAndIsReportedToTheServer()
    {
        using (new StartedGame())
        {
            var d2d = GameManager.Get.Integrations.GetIntegration<IntegrationDevToDev>();
            // The platform store is told to pay the next purchase of 1.99 USD, so the bank
            // purchase completes on the store's side.
            PlatformStore.Current.PayPurchases(1.99f, "USD");
            NTVStoreWindow.ShowRealBankWindow();
            Click(Shown(HalloStoreWindow.windowType).GetComponentsInChildren<FastAndFuriousButton>().Single(b => b.gameObject.activeSelf && b.name != "_closeButton"));

            // The analytics integration must record the payment with its order, price, product and
            // currency. The server still answers that the payment is not verified.
            StartedGame.RunUntil(() => d2d.Calls.Contains("RealPayment order-1 1.99 gold.100 USD") && WindowManager.Get.TopWindow.Window is BasicInfoWindow);
            Assert.Equal("Payment not verified", ((BasicInfoWindow)WindowManager.Get.TopWindow.Window).TextLabel.text);
        }
    }
}
