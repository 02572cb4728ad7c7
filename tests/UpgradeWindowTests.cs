/*
 * Checks the upgrade window for item 101 against server data. The window opens on the user's
 * carbine and shows a price, stats and one state label per grade in a carousel. SetCarbineGrade
 * pushes a new item record through the game server, and the window must refresh in place, then
 * close once the item reaches its last grade.
 */
using System.Linq;
using StandInServers;
using UnityEngine;
using Xunit;

public class UpgradeWindowTests
{
    private static void SetCarbineGrade(StartedGame game, int grade)
    {
        // The record keeps id "1" and template 101, so the client sees the same user item with
        // only gradeId changed.
        var record = ServerState.Map(("id", "1"), ("tpl", ServerState.Map(("id", 101), ("gradeId", grade))), ("place", ServerState.Map(("doll", 1))));
        game.Game.ChangeUserData(StoreTests.Player(game), ServerState.Map(("userItems", ServerState.Map(("1", record)))));
    }

    [Fact]
    public void UpgradeWindowShowsTheGradesFromTheNextOneAndFollowsTheItemUntilItsLastGrade()
    {
        using (var game = new StartedGame())
        {
            NTVUpgradeWindow.Show(new MetaItem(UserItemsController.Get.GetUserItemDataByItemId(101)));
            var window = StoreTests.Shown(NTVUpgradeWindow.windowType);
            var gunbaks = StoreTests.Child<FastAndFuriousButton>(window, "_gunbaksButton");
            var stats = StoreTests.Child<UILabel>(window, "_chart/_statsLabel");
            // Reads the state label of every grade widget in carousel order, so the arrays below
            // compare grade by grade.
            string[] States() => StoreTests.Child<UIGrid>(window, "_carousel/_grid").GetComponentsInChildren<UpgradeWidget>()
                .Select(widget => StoreTests.Child<UILabel>(widget, "_stateLabel").text).ToArray();

            Assert.Equal(("Carbine", "650", "15"), (StoreTests.Child<UILabel>(window, "_windowTitle").text, gunbaks.Title, StoreTests.Child<FastAndFuriousButton>(window, "_goldButton").Title));
            // Grades up to the current one read "Reached" or "Current", and later ones show their
            // price.
            Assert.Equal(new[] { "Reached", "Current", "200 Credits", "300 Credits" }, States());
            Assert.Equal("damage 25 > 30\naccuracy 50", stats.text);

            StoreTests.Click(gunbaks);
            // Clicking the price button opens the credits bank store window.
            Assert.Equal("Credits bank", StoreTests.Child<UILabel>(StoreTests.Shown(HalloStoreWindow.windowType), "_title").text);

            SetCarbineGrade(game, 2);
            StoreTests.SetBag(game, "2", 1, 300);
            // Frames run until the button title becomes "300", showing the window picked up the
            // server change without being reopened.
            StartedGame.RunUntil(() => gunbaks.Title == "300");
            Assert.Equal(new[] { "Reached", "Reached", "Current", "300 Credits" }, States());
            Assert.Equal("damage 30 > 35\naccuracy 50", stats.text);

            SetCarbineGrade(game, 3);
            // Grade 3 closes the window; Unity's overloaded == makes the destroyed window compare
            // equal to null.
            StartedGame.RunUntil(() => window == null);
        }
    }
}
