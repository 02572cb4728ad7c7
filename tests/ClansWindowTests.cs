/*
 * ShowClans opens the clan list and returns the clans window, and the tests drive its find and
 * create tabs through their inputs and buttons. Rows reads the text of every label in the search
 * grid, so an empty array means no result rows. Create switches to the create tab before it fills
 * both inputs and clicks. Results are checked both in the client's clan state and in the game's
 * server state.
 */
using System.Linq;
using evbenia.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// The clans window's search and create tabs against the stand-in game server.
/// </summary>
public class ClansWindowTests
{
    public ClansWindowTests()
    {
        Engine.Reset();
    }

    private static ClansWindow ShowClans()
    {
        NTVClanListWindow.Show();
        return (ClansWindow)WindowManager.Get.GetFirstShownWindowOfType(ClansWindow.windowType);
    }

    private static string[] Rows(ClansWindow window)
    {
        return window.findClan.clanPicker.grid.GetComponentsInChildren<UILabel>().Select(row => row.text).ToArray();
    }

    private static void Create(ClansWindow window, string name, string tag)
    {
        window.tabsMenu.SelectElement(ClansWindow.CreateContent, -1, true);
        window.createClan.ClanNameInput.value = name;
        window.createClan.ClanTagInput.value = tag;
        MessagesWindowTests.Click(window.createClan.CreateClanButton);
    }

    [Fact]
    public void SearchListsTheClansWhoseNameHoldsTheText()
    {
        using (new StartedGame())
        {
            var window = ShowClans();
            // The list fills only after the server replies, so the test waits for the single
            // existing clan.
            StartedGame.RunUntil(() => Rows(window).Length == 1);
            Assert.Equal("[OWL] Night Owls  1/20", Rows(window)[0]);

            window.findClan.input.value = "wolves";
            MessagesWindowTests.Click(window.findClan.findButton);
            ChatTests.Flush();
            // No clan name holds "wolves", so the grid has no rows.
            Assert.Empty(Rows(window));
        }
    }

    [Fact]
    public void AGoodNameMakesTheUserLeaderOfANewClanForItsCost()
    {
        using (var game = new StartedGame())
        {
            var window = ShowClans();
            Create(window, "Iron Wolves", "IRW");
            StartedGame.RunUntil(() => UserStorage.Get.CurrentClan.isClanMember);

            // The new clan has the name and tag given and the user as its only member.
            Assert.Equal(("Iron Wolves", "IRW", 1), (UserStorage.Get.CurrentClan.clanData.title, UserStorage.Get.CurrentClan.clanData.tag, UserStorage.Get.CurrentClan.clanData.membersCnt));
            Assert.True(UserStorage.Get.CurrentClan.isClanLeader);
            StartedGame.RunUntil(() => UserMoneyController.Get.GetDetailMoney(1) == 550);
            // Two clans: the one present at the start and the new one.
            Assert.Equal(2, game.State.Clans.Count);
        }
    }

    [Fact]
    public void ATooShortNameIsRefusedBeforeAnythingIsSent()
    {
        using (var game = new StartedGame())
        {
            var window = ShowClans();
            Create(window, "Io", "IRW");
            ChatTests.Flush();

            var error = (BasicInfoWindow)WindowManager.Get.TopWindow.Window;
            Assert.Equal("The clan name has the wrong length", error.TextLabel.text);
            // A two-letter name fails the length check on the client, so the server still holds
            // only the starting clan and the user joins none.
            Assert.Single(game.State.Clans);
            Assert.False(UserStorage.Get.CurrentClan.isClanMember);
        }
    }
}
