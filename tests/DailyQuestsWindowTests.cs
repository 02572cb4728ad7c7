/*
 * Tests the daily quests window shown over the lobby: what its cards show, how finishing and
 * cancelling reach the server, and what is saved when it is hidden. Cards sorts the cards by name
 * and then Order so each index names the same card throughout a test, and ServerTask reads a task
 * record from the player's server data. Card states are checked right after a click, before any
 * reply, and again after the server reply has unbound the card.
 */
using System.Collections.Generic;
using System.Linq;
using PrideRen.EventModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using UnityEngine;
using Xunit;

public class DailyQuestsWindowTests
{
    public DailyQuestsWindowTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Shown over the lobby window after the start.
    /// </summary>
    private static DailyQuestsWindow ShowInLobby()
    {
        DailyQuestsWindow.Show();
        return (DailyQuestsWindow)StoreTests.Shown(DailyQuestsWindow.windowType);
    }

    /// <summary>
    /// The quest cards in the grid's order.
    /// </summary>
    private static List<DailyQuestEntry> Cards(DailyQuestsWindow window)
    {
        return window.DailyQuestGrid.GetComponentsInChildren<DailyQuestEntry>().OrderBy(card => card.name).ThenBy(card => card.Order).ToList();
    }

    private static TreeNode ServerTask(StartedGame game, int tplId)
    {
        // Single throws unless exactly one task record has the template id.
        return StoreTests.Player(game).Data.ExtractNode("userTasks").DictionaryValue.Values.Single(t => t.ExtractNode("tpl").ExtractInt("id") == tplId);
    }

    [Fact]
    public void TheWindowShowsTheQuestsTheCountdownAndEmptySlotsAndMarksThemSeenOnHide()
    {
        using (var game = new StartedGame())
        {
            var heroShown = new List<bool>();
            // Records each hero visibility change: showing the window should hide the hero, and
            // leaving it should show it again.
            var token = GlobalEvents.GetEvent<LobbyHeroVisibilityEvent>().Subscribe(heroShown.Add, true);
            var window = ShowInLobby();
            Engine.Step(0.02f);

            var cards = Cards(window);
            // The second card has no counter text, which leaves a trailing space after its
            // description.
            Assert.Equal(new[] { "Win fights 1/3", "Pick up field kits " }, cards.Take(2).Select(card => card.Description.text + " " + card.Counter.text));
            // One of three fights won gives progress 1/3; the card can be cancelled but not yet
            // finished.
            Assert.Equal((true, false, 1f / 3), (cards[0].CancelButton.isEnabled, cards[0].FinishButton.isEnabled, cards[0].Progress.value));
            Assert.StartsWith("New quest in ", cards[2].Countdown.text);
            // The third slot waits for a new quest and shows the countdown; the fourth has no task
            // and no countdown.
            Assert.Equal((true, false), (cards[2].Countdown.gameObject.activeSelf, cards[3].Countdown.gameObject.activeSelf));
            Assert.Null(cards[3].BoundUserTask);
            Assert.Equal(("Play one fight today", true, "Finish"), (window.AlphaQuestEntry.Description.text, window.AlphaQuestEntry.FinishButton.isEnabled, window.AlphaQuestEntry.FinishLabel.text));
            Assert.Equal("Quests", window.BackLabel.text);

            StoreTests.Shown(LobbyWindow.windowType).Hide();
            GlobalEvents.GetEvent<UpdateUserAttrEvent>().Publish(UserStorage.Get.CurrentUser);
            // With the lobby window hidden, a user update turns off both cancel and finish.
            Assert.False(cards[0].CancelButton.isEnabled || window.AlphaQuestEntry.FinishButton.isEnabled);

            StoreTests.Click(window.BackButton);
            // Leaving the window writes dailiesMarked into the profile's custom data on the
            // server.
            StartedGame.RunUntil(() => StoreTests.Player(game).Profile["customData"].ExtractNode("dailiesMarked") != null);
            Assert.Equal(new[] { false, true }, heroShown);
            token.Dispose();
        }
    }

    [Fact]
    public void FinishingAQuestSendsItAndEmptiesItsCard()
    {
        using (var game = new StartedGame())
        {
            var window = ShowInLobby();
            StoreTests.Click(window.AlphaQuestEntry.FinishButton);
            // The button is disabled right after the click, before the server answers.
            Assert.False(window.AlphaQuestEntry.FinishButton.isEnabled);

            StartedGame.RunUntil(() => window.AlphaQuestEntry.BoundUserTask == null);
            Assert.True(ServerTask(game, 512).ExtractDouble("finished") > 0);
        }
    }

    [Fact]
    public void TheFirstCancelAsksFirstAndLaterOnesAreSentAtOnce()
    {
        using (var game = new StartedGame())
        {
            var window = ShowInLobby();
            var cards = Cards(window);
            StoreTests.Click(cards[0].CancelButton);
            var confirm = (BasicInfoWindow)StoreTests.Shown(BasicInfoWindow.windowType);
            Assert.Equal("Cancel quest", confirm.TitleLabel.text);
            // Cancelling the confirmation keeps the task bound to its card.
            StoreTests.Click(confirm.CancelButton);
            Assert.Equal(511, cards[0].BoundUserTask.tplId);

            StoreTests.Click(cards[0].CancelButton);
            StoreTests.Click(((BasicInfoWindow)StoreTests.Shown(BasicInfoWindow.windowType)).OkButton);
            StartedGame.RunUntil(() => cards[0].BoundUserTask == null);
            // After the first confirmed cancel, the client also records in custom data that a
            // daily was cancelled.
            Assert.True(ServerTask(game, 511).ExtractBool("canceled") && CustomDataController.Get.DidCancelDaily);

            StoreTests.Click(cards[1].CancelButton);
            // Later cancels ask nothing and go straight to the server.
            Assert.Null(StoreTests.Shown(BasicInfoWindow.windowType));
            StartedGame.RunUntil(() => cards[1].BoundUserTask == null);
            Assert.True(ServerTask(game, 513).ExtractBool("canceled"));
        }
    }
}
