/*
 * Plays the chest-opening window in the lobby and compares what it shows with the player's records
 * on the game server. StartInLobby starts a game and hides the chest window that opens at start;
 * Window finds the shown window, or gives null once it is gone. NextReward waits for a reward to
 * fade in, reads it into one string, then clicks or presses Escape and waits for the fade out, so
 * it must be called once per reward, in order. ServerBag reads the server-side counts that each
 * test checks at its end.
 */
using System.Collections.Generic;
using System.Linq;
using evbenia.UI;
using UnityEngine;
using Xunit;

public class ChestRoyaleWindowTests
{
    public ChestRoyaleWindowTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// After the start, in the lobby with the reward of the chest it opened put away.
    /// </summary>
    private static StartedGame StartInLobby()
    {
        var game = new StartedGame();
        // The start opens the user's chest window with its reward; hiding it leaves each test in
        // the plain lobby.
        Window.Hide();
        return game;
    }

    private static ChestRoyaleWindow Window
    {
        // Null when no chest window is shown, which the tests use to wait for the window to close.
        get { return (ChestRoyaleWindow)StoreTests.Shown(ChestRoyaleWindow.windowType); }
    }

    /// <summary>
    /// Waits for the next reward to show and reads it: the subtitle and title, each tile's count
    /// and shown subtitle, and the arrow when it is shown; then clicks (or presses Escape) for the next.
    /// </summary>
    private static string NextReward(ChestRoyaleWindow window, bool escape = false)
    {
        // Both containers must be fully faded in; reading earlier could catch the previous reward
        // or a half-built grid.
        StartedGame.RunUntil(() => window.ViewContainer.alpha == 1f && window.RewardWrapper.alpha == 1f);
        var tiles = window.RewardGrid.GetComponentsInChildren<ChestRewardItem>().OrderBy(tile => tile.Order)
            .Select(tile => tile.Count.text + (tile.SubtitleWidget.alpha > 0f ? tile.Subtitle.text.Split(':')[0] : string.Empty));
        // Subtitle comes first, then title, then the tiles by Order, all joined with single
        // spaces; an empty title leaves two spaces, as in "[FFFFFF]Credits[-]  +150", and Trim
        // drops the trailing space when there are no tiles and no arrow.
        string reward = (string.Join(" ", new[] { window.SubtitleLabel.text, window.TitleLabel.text }.Concat(tiles)) + (window.RewardArrow.alpha == 1f ? " ->" : string.Empty)).Trim();
        if (escape)
        {
            Engine.PressKey(KeyCode.Escape);
        }
        else
        {
            StoreTests.Click(window.FallthroughProxy);
        }
        // Waiting for the fade out keeps the next call from reading this same reward again.
        StartedGame.RunUntil(() => window.RewardWrapper.alpha < 1f);
        return reward;
    }

    private static int ServerBag(StartedGame game, int tplId)
    {
        // Sums the bag count over every record of that template, so it gives 0 when the user has
        // none.
        return StoreTests.Player(game).Data.ExtractNode("userItems").DictionaryValue.Values
            .Where(r => r.ExtractNode("tpl").ExtractInt("id") == tplId).Sum(r => r.ExtractNode("place").ExtractInt("bag"));
    }

    [Fact]
    public void TheStartEndsInTheLobbyWhichOpensTheUsersChestShowsItsRewardAndReportsTheEndOfLoading()
    {
        using (var game = new StartedGame())
        {
            // The start ends with the lobby window shown and the lobby screen active.
            Assert.True(WindowManager.Get.HasShownWindow(NTVLobbyWindow.windowType) && LobbyScreen.Get.isActiveScreen);
            Assert.NotNull(Window);
            // One chest of template 110 and 650 of template 1 at the start.
            Assert.Equal((1, 650), (ServerBag(game, 110), ServerBag(game, 1)));
            Engine.Step();
            var d2d = GameManager.Get.Integrations.GetIntegration<IntegrationDevToDev>();
            string[] loading = { "First_loading_finish", "Finish_loading", "Start_game" };
            // Takes the second space-separated word of each call; calls without one give null and
            // are dropped along with every name not in the list, so the three names must appear in
            // exactly this order.
            Assert.Equal(loading, d2d.Calls.Select(call => call.Split(' ').Skip(1).FirstOrDefault()).Where(loading.Contains));
        }
    }

    [Fact]
    public void OpeningAChestShowsItsRewardsOneByOneProlongedWithTheArrowMoneyLast()
    {
        using (var game = StartInLobby())
        {
            ChestRoyaleWindow.Show(UserItemsController.Get.GetUserItemData("5"), false, false);
            var window = Window;
            StartedGame.RunUntil(() => window.OpenContainer.alpha == 1f);
            // Before opening, the count plaque shows a question mark; it reads 1 only after the
            // first reward.
            Assert.Equal(("Open", "Open the chest?", "?"), (window.OpenButton.Label.text, window.OpenAnnounceLabel.text, window.ChestCountPlaque.Label.text));

            StoreTests.Click(window.OpenButton.Button);
            Assert.Equal("[FFFFFF]Boost[-]  +24 47 ->", NextReward(window));
            Assert.Equal("1", window.ChestCountPlaque.Label.text);
            Assert.Equal("[FFFFFF]Carbine[-] You already have this item +5", NextReward(window));
            Assert.Equal("[FFFFFF]Credits[-]  +150", NextReward(window));
            StartedGame.RunUntil(() => Window == null);

            // The chest is spent and the 150 credits raise 650 to 800.
            Assert.Equal((0, 800, 20), (ServerBag(game, 110), ServerBag(game, 1), ServerBag(game, 2)));
        }
    }

    [Fact]
    public void EndlessOpeningGoesOnWhileTheUserHasTheChestAndEscapeActsAsAClick()
    {
        using (var game = StartInLobby())
        {
            StoreTests.SetBag(game, "5", 110, 2);
            StartedGame.RunUntil(() => UserItemsController.Get.GetUserItemCount(110) == 2);
            // A count of 3 is passed while the bag holds 2, and the loop runs twice; the window
            // closes after the second chest, as the user has none left.
            ChestRoyaleWindow.Show(new Dictionary<UserItemData, int> { { UserItemsController.Get.GetUserItemData("5"), 3 } }, true, true);
            var window = Window;
            for (int opened = 0; opened < 2; opened++)
            {
                // After the first chest, the window returns to its open view and needs another
                // click on Open.
                if (opened > 0)
                {
                    StartedGame.RunUntil(() => window.OpenContainer.alpha == 1f);
                    StoreTests.Click(window.OpenButton.Button);
                }
                Assert.Contains("Boost", NextReward(window, true));
                NextReward(window, true);
                Assert.Contains("+150", NextReward(window, true));
            }
            StartedGame.RunUntil(() => Window == null);

            // Two chests at 150 credits each take 650 to 950.
            Assert.Equal((0, 950), (ServerBag(game, 110), ServerBag(game, 1)));
        }
    }

    [Fact]
    public void AChestWhoseKeyTheUserLacksStaysShutAndAClickKeepsIt()
    {
        using (var game = StartInLobby())
        {
            StoreTests.Shown(LobbyWindow.windowType).Hide();
            StoreTests.SetBag(game, "6", 111, 1);
            StartedGame.RunUntil(() => UserItemsController.Get.GetUserItemData("6") != null);
            ChestRoyaleWindow.Show(UserItemsController.Get.GetUserItemData("6"), false, false);
            var window = Window;
            StartedGame.RunUntil(() => window.OpenContainer.alpha == 1f);
            // Without the key, the Open button is disabled and the keys plaque shows zero.
            Assert.Equal((false, "Not available yet", "0"), (window.OpenButton.Button.isEnabled, window.NeedKeysLabel.text, window.KeysPlaque.Label.text));

            StoreTests.Click(window.FallthroughProxy);
            Assert.Null(Window);
            // The chest stays in the bag, since it was never opened.
            Assert.Equal(1, ServerBag(game, 111));
        }
    }

    [Fact]
    public void AnInstantRollThatTheServerPushesOpensTheWindowWithItsItemsWhileInTheLobby()
    {
        using (var game = StartInLobby())
        {
            // With the lobby window hidden, the pushed roll still adds its items but opens no
            // window; after LobbyWindow.Show, the second roll does.
            StoreTests.Shown(LobbyWindow.windowType).Hide();
            game.Game.InstantRoll(StoreTests.Player(game), 1);
            // Template 102 reaching a count of 3 shows that the roll's items have arrived.
            StartedGame.RunUntil(() => UserItemsController.Get.GetUserItemCount(102) == 3);
            Assert.Null(Window);

            LobbyWindow.Show();
            game.Game.InstantRoll(StoreTests.Player(game), 1);
            StartedGame.RunUntil(() => Window != null);
            var window = Window;
            // With an empty title and no tiles, Trim leaves only the subtitle.
            Assert.Equal("[FFFFFF]Field kit[-]", NextReward(window));
            Assert.Equal("[FFFFFF]Credits[-]  +20", NextReward(window));
            StartedGame.RunUntil(() => Window == null);
        }
    }
}
