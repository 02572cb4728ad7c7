using System.Linq;
using UnityEngine;
using Xunit;

public class OldShopTests
{
    public OldShopTests()
    {
        Engine.Reset();
    }

    private static ShopScrollItem[] Rows(Component picker)
    {
        return picker.GetComponentsInChildren<ShopScrollItem>().Where(row => row.gameObject.activeInHierarchy).ToArray();
    }

    [Fact]
    public void ShopListsTheTabsStoreGroupAndBuysTheSelectedItemOnceTheMoneyIsThere()
    {
        using (var game = new StartedGame())
        {
            // Gives the user 500 money and waits until the client sees it.
            StoreTests.SetBag(game, "2", 1, 500);
            StartedGame.RunUntil(() => UserMoneyController.Get.GetGameMoney() == 500);
            GameManager.Get.playerHero = new GameObject("Hero").AddComponent<PlayerHero>();

            ShopWindow.Show();
            // The shop restores its saved tab 0.2 s after opening, refilling the list and so marking its visible rows seen.
            float opened = Time.time;
            StartedGame.RunUntil(() => Time.time > opened + 0.2f);
            var shop = ShopWindow.Get;
            var items = shop.bottomPanelController.itemsController;
            var badge = items.tabsController.tabs[4].GetComponentInChildren<UILabel>(true);
            // Tab 4 has two unseen items before it is opened.
            Assert.Equal("2", badge.text);
            StoreTests.Click(items.tabsController.tabs[4]);

            var rows = Rows(items.itemsPicker);
            // The tab lists rows -1, 205 and 206, and the tooltip shows the first row's item.
            Assert.Equal(new[] { -1, 205, 206 }, rows.Select(row => row.storeItemId));
            Assert.Equal("Carbine", shop.rightTooltipController.title.text);

            StoreTests.Click(rows[0]);
            // Clicking the first row puts item 101 in the bag.
            StartedGame.RunUntil(() => UserItemsController.Get.HasUserItemInBag(101));

            StoreTests.Click(rows[1]);
            // Selecting the helmet shows its stats and marks it seen, so the badge drops from 2 to
            // 1.
            Assert.Equal(("Helmet", "armor 30", "1"), (shop.rightTooltipController.title.text, shop.rightTooltipController.skills.text, badge.text));
            var buy = shop.bottomPanelController.buyButton;
            Assert.Equal("600 Credits", buy.Title);
            StoreTests.Click(buy);
            // With 500 money the 600-credit price can't be paid, so the bank info window opens
            // instead.
            Assert.True(evbenia.UI.WindowManager.Get.HasWindow(NTVBankThinInfoWindow.windowType));

            StoreTests.SetBag(game, "2", 1, 700);
            StartedGame.RunUntil(() => UserMoneyController.Get.GetGameMoney() == 700);
            StoreTests.Click(buy);
            StartedGame.RunUntil(() => UserItemsController.Get.HasUserItem(105));
            // With 700 money the buy goes through, and 700 minus 600 leaves 100.
            Assert.Equal(100, UserMoneyController.Get.GetGameMoney());
        }
    }

    [Fact]
    public void ChestListShowsTheUsersChestsWithTheirCountAndTooltip()
    {
        using (var game = new StartedGame())
        {
            var picker = Object.Instantiate(Resources.Load<GameObject>("ChestItemPicker")).GetComponent<ChestItemPicker>();
            picker.Init();
            var chest = StoreItemsController.Get.GetValidStoreItemByItemId(102);
            // Builds one chest entry from the bag count of item 102 and 90 s of time.
            picker.SetData(new System.Collections.Generic.List<ChestItemData> { new ChestItemData(chest.id, UserItemsController.Get.GetUserItemCount(102, "bag"), 90) }, 0);

            var row = (ChestScrollItem)Rows(picker).Single();
            // Two chests show as x2, and 90 s is formatted as +00:01:30.
            Assert.Equal((102, "x2", "+00:01:30"), (row.itemId, row.itemCount.text, row.time.text));
            // With a single row the list can't be dragged.
            Assert.False(picker.scrollView.draggablePanel.dragEnabled);

            // OnHover is private, so reflection calls it to show the tooltip.
            typeof(ChestScrollItem).GetMethod("OnHover", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(row, new object[] { true });
            Assert.Equal("Field kit", row.chestWindow.tooltip.title.text);
        }
    }
}
