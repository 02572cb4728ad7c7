/*
 * Builds event window tabs and related views from their prefabs, then checks what they show for
 * the main event and how they react when the player's server data changes. LoadTab instantiates a
 * tab by its type name and initialises it with content of a given asset name. ChangeUserData
 * pushes one record into a named collection of the player's data, and Now gives the current Unix
 * time for such records. Later tests show the whole event window through ShownTabs and check the
 * order, switching and closing of its tabs.
 */
using System;
using System.Linq;
using System.Reflection;
using Controllers.Spinner;
using evbenia.collections.generic;
using evbenia.UI;
using GARDETOR.GOB.UI;
using GARDETOR.GOB.UI.Event;
using GARDETOR.GOB.UI.Event.Ratings;
using GARDETOR.GOB.UI.Spinner;
using PrideRen.StreamSerialization.TreeNodeContainer;
using StandInServers;
using UnityEngine;
using Xunit;
using static StoreTests;
using Object = UnityEngine.Object;

public class EventWindowTests
{
    public EventWindowTests()
    {
        Engine.Reset();
        // A new GUID for each test gives every test its own directory under the temp path.
        Engine.DataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EventWindowTests", Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// An event window's tab (its prefab) set up with the content prefab of that name.
    /// </summary>
    private static T LoadTab<T>(string contentAssetName) where T : EventTab
    {
        // The prefab is loaded by the tab type's name, so each tab type needs a resource of
        // exactly that name.
        var tab = Object.Instantiate(Resources.Load<T>(typeof(T).Name));
        var tabData = new EventWindowTabs { title = contentAssetName, tabContentAssetName = contentAssetName };
        // The tab content is built under a new GameObject named Content.
        tab.Init(new EventTabData(tabData, new GameObject("Content").transform));
        return tab;
    }

    private static void ChangeUserData(StartedGame game, string collection, string key, TreeNode record)
    {
        // Wraps the record as {collection: {key: record}} before pushing it to the player.
        game.Game.ChangeUserData(Player(game), ServerState.Map((collection, ServerState.Map((key, record)))));
    }

    private static double Now()
    {
        // Whole seconds only, so the records built from this value carry no fraction.
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    [Fact]
    public void InfoTabShowsTheMainEventsDescriptionAndTimeLeft()
    {
        using (new StartedGame())
        {
            var content = LoadTab<EventTab>("EventInfoTabContent").Content;

            Assert.Equal("Collect pumpkins before the harvest ends", Child<UILabel>(content, "_eventDescriptionLabel").text);
            Assert.Equal("Ends in", Child<UILabel>(content, "_eventExpireTimerCaptionLabel").text);
            var timer = Child<RemainingTimeView>(content, "_eventExpireTimer");
            // The timer ends a week (604800 seconds) after event 801 started.
            Assert.Equal(UserDataMap.Instance.userEventStorage.GetObjectByKey(801).started + 604800, timer.ExpireTime);
            var label = timer.GetComponent<UILabel>();
            // A week is 168 hours, so with the event started at or before the test, the hours
            // field reads 167 or 168.
            Assert.Matches("^16[78]:[0-5][0-9]:[0-5][0-9]$", label.text);
        }
    }

    [Fact]
    public void BattleBonusBadgeFollowsTheBonusEventAndTheUsersBonuses()
    {
        using (var game = new StartedGame())
        {
            var view = Object.Instantiate(Resources.Load<EventBattleBonusView>("EventBattleBonusView"));
            Engine.Step();
            // The view stays off while the user has no record of event 802.
            Assert.False(view.gameObject.activeSelf);

            double started = Now();
            // Starting event 802 now should switch the view on with an expiry one day (86400
            // seconds) later.
            ChangeUserData(game, "userEvents", "802", ServerState.Map(("id", 802), ("started", started)));
            StartedGame.RunUntil(() => view.gameObject.activeSelf);
            Engine.Step();
            Assert.Equal((started + 86400, null, "Battle bonus"), (view.ExpireTime, view.TopText, Child<UIBadgeWidget>(view, "_bottomBadge").Text));

            // A harvestBonus attribute of 2 switches the view to its bonus display: the top badge
            // is set and the expiry is cleared to 0.
            game.Game.ChangeUserData(Player(game), ServerState.Map(("user", ServerState.Map(("attrs", ServerState.Map(("harvestBonus", 2)))))));
            StartedGame.RunUntil(() => view.TopText != null);
            Engine.Step();
            Assert.Equal(("Bonus 2", "Active", 0d), (Child<UIBadgeWidget>(view, "_topBadge").Text, view.ActiveText, view.ExpireTime));
        }
    }

    [Fact]
    public void ChallengeTabShowsTheChallengesProgressThenItsRewardOnceReached()
    {
        using (var game = new StartedGame())
        {
            var tab = LoadTab<EventTab>("EventChallengeTabContent");
            var content = tab.Content;
            var panel = Child<ChallengePanel>(content, "_challengePanel");

            Assert.Equal("Harvest challenge", Child<UILabel>(panel, "_title").text);
            // The challenge starts at 4 of 10.
            Assert.Equal("4/10", Child<UILabel>(panel, "_progress/_label").text);
            Assert.False(Child<UIWidget>(panel, "_earnedWidget").gameObject.activeSelf);
            Assert.Equal(new[] { "Bring pumpkins" }, content.GetComponentsInChildren<QuestWidget>().Where(row => row.Content != null).Select(row => Child<UILabel>(row, "_title").text));

            // Task 2 is pushed as reached, with its single goal at a count of 10.
            ChangeUserData(game, "userTasks", "2", ServerState.Map(("id", 2), ("tpl", ServerState.Map(("id", 502))), ("reachTime", Now()),
                ("taskGoalsCL", new TreeNode(new[] { ServerState.Map(("id", 1), ("count", 10), ("reached", true), ("tpl", ServerState.Map(("id", 5021)))) }.ToList()))));
            StartedGame.RunUntil(() => Child<UIWidget>(panel, "_earnedWidget").gameObject.activeSelf);
            // Once the earned widget shows, the progress bar is hidden.
            Assert.False(Child<ItemLineProgressBar>(panel, "_progress").gameObject.activeSelf);
            tab.Deinit();
        }
    }

    [Fact]
    public void RatingsListShowsTheTopWithASeparatorBeforeTheUsersPlaceAndARowOpensThePlayersPopupAndProfile()
    {
        using (var game = new StartedGame())
        {
            // Set before the tab loads, giving the user a rating value of 150 under key 901.
            Player(game).Data.DictionaryValue["ratingValues"] = ServerState.Map(("901", 150));
            var content = (EventRatingsTabContent)LoadTab<EventRatingsTab>("EventRatingsTabContent").Content;
            // The range label puts its two bounds on separate lines, using the platform's newline.
            Assert.Equal("1\n3".Replace("\n", Environment.NewLine), Child<UILabel>(content.GetComponentInChildren<EventRewardItem>(), "_positionRange").text);

            content.SetVisible(true);
            StartedGame.RunUntil(() => content.GetComponentsInChildren<EventRatingItem>().Any(row => row.Content != null));
            var rows = content.GetComponentsInChildren<EventRatingItem>().Where(row => row.Content != null)
                .OrderBy(row => -row.Container.transform.localPosition.y).ToList();
            // An empty row stands between the top players and the user's own row, and it is mapped
            // to null here.
            Assert.Equal(new[] { "Blaze", "Comet", null, Player(game).Nick }, rows.Select(row => row.Content.IsEmpty ? null : Child<UILabel>(row, "_playerName").text));
            Assert.Equal(("2", "6"), (Child<UIBadgeWidget>(rows[0], "_numberBadge").Text, Child<UIBadgeWidget>(rows[3], "_numberBadge").Text));

            Click(rows[0]);
            // Clicking a row opens the friends popup for that row's player.
            var popup = Shown(NTVFriendsPopupWindow.windowType);
            Assert.Equal("Blaze", Child<UILabel>(popup, "_nickLabel").text);
            Assert.Equal(new[] { "Profile", "Add to friends" }, popup.GetComponentsInChildren<FastAndFuriousButton>().Where(b => b.transform.parent.name == "_buttonsGrid").Select(b => b.Title));

            Click(popup.GetComponentsInChildren<FastAndFuriousButton>().Single(b => b.Title == "Profile"));
            StartedGame.RunUntil(() => WindowManager.Get.HasShownWindow(OtherPlayerProfileWindow.windowType));
            // The profile's nick label begins with the player's nick followed by a space.
            Assert.StartsWith("Blaze ", ((OtherPlayerProfileWindow)Shown(OtherPlayerProfileWindow.windowType)).otherProfilePanel.playerNick.text);
            content.Deinit();
        }
    }

    [Fact]
    public void FairTabPutsTheFirstEventChestBeforeTheWheelsAndItOpensTheEventChestStore()
    {
        using (new StartedGame())
        {
            var tab = LoadTab<EventTab>("EventFairTabContnent");
            tab.Selected = true;
            var carousel = Child<EventSpinnerCarousel>(tab.Content, "spinnerCarousel");
            var widgets = carousel.ContainerList.Cast<SpinnerPreviewWidget>().ToList();

            // The first widget is the event chest rather than a spinner, and the wheels follow it.
            Assert.Equal(("Pumpkin chest", false), (Child<UILabel>(widgets[0], "_title").text, widgets[0].IsSpinnerWidget));
            Assert.Equal(701, widgets[1].Spinner.Id);
            Assert.False(carousel.transform.Find("_leftBlankSpace").gameObject.activeSelf);

            Click(widgets[0]);
            var store = Shown(HalloStoreWindow.windowType);
            Assert.Equal("Event chest", Child<UILabel>(store, "_title").text);
            tab.Deinit();
        }
    }

    [Fact]
    public void ConversionWindowShowsTheTokensAndTheRefund()
    {
        using (new StartedGame())
        {
            var entry = new CustomizationOpenEntry(ContentMap.Instance.eventStorage.GetObjectByKey(801));
            // Entry 152 converts into 5 of item 153 and refunds 30 of item 151, which the window
            // shows as Tokens 5 and Refund 30.
            entry.EntriesMap[152] = new CustomizationOpenEntry.Entry
            {
                Item = new Pair<Items, int> { first = ItemsController.Get.GetItem(153), second = 5 },
                RefundMoney = new Pair<Items, int> { first = ItemsController.Get.GetItem(151), second = 30 },
            };
            EventConvertationWindow.Show(entry);

            var window = Shown(EventConvertationWindow.windowType);
            Assert.Equal(("Refund", "30", "Tokens", "5"), (Child<UILabel>(window, "_gbTitle").text, Child<UILabel>(window, "_gbCount").text,
                Child<UILabel>(window, "_tokenTitle").text, Child<UILabel>(window, "_tokenCount").text));
            Assert.NotNull(window.Style.DataSource);
        }
    }

    private static EventTab[] ShownTabs()
    {
        EventWindow.Show();
        // Tabs come back in hierarchy order, which the test takes as the order the window shows
        // them.
        return Shown(EventWindow.windowType).GetComponentsInChildren<EventTab>();
    }

    [Fact]
    public void EventWindowShowsTheEventsTabsInOrderSwitchesThemByClickAndClosesWhenTheEventEnds()
    {
        using (var game = new StartedGame())
        {
            var tabs = ShownTabs();
            Assert.Equal(new[] { "Info", "Fair", "Challenge", "Ratings" }, tabs.Select(tab => Child<UILabel>(tab, "_title").text));
            // Only the first tab's content is visible when the window opens.
            Assert.Equal(new[] { true, false, false, false }, tabs.Select(tab => tab.Content.IsVisible));
            // Passing true also finds the battle bonus view while it is inactive.
            Assert.NotNull(tabs[0].Content.GetComponentInChildren<EventBattleBonusView>(true));

            Assert.All(tabs, tab => Assert.True(Child<UILabel>(tab, "_title").isVisible));

            Click(tabs[2].Button);
            // The engine runs on so the switch can finish before visibility is checked.
            Engine.Run(30);
            Assert.Equal(new[] { false, false, true, false }, tabs.Select(tab => tab.Content.IsVisible));
            Assert.Equal(new[] { false, false, true, false }, tabs.Select(tab => tab.Content.GetComponentsInChildren<UILabel>().Any(label => label.isVisible)));
            // The selected tab's button is disabled.
            Assert.False(tabs[2].Button.isEnabled);

            // An empty record for event 801 removes the main event, and the window is gone after
            // one more step.
            ChangeUserData(game, "userEvents", "801", new TreeNode());
            StartedGame.RunUntil(() => !GameEventsController.Get.HasMainEvent());
            Engine.Step();
            Assert.False(WindowManager.Get.HasWindow(EventWindow.windowType));
        }
    }

    [Fact]
    public void EventWindowLeavesOutATabWhoseConditionFails()
    {
        using (var game = new StartedGame())
        {
            // Finishing task 502 makes the Challenge tab's condition fail, so the window leaves
            // that tab out.
            ChangeUserData(game, "userTasks", "2", ServerState.Map(("id", 2), ("tpl", ServerState.Map(("id", 502))), ("finished", Now())));
            StartedGame.RunUntil(() => UserDataMap.Instance.userTaskStorage.GetObjectByKey(502).IsFinished);

            Assert.Equal(new[] { "Info", "Fair", "Ratings" }, ShownTabs().Select(tab => Child<UILabel>(tab, "_title").text));
            Shown(EventWindow.windowType).TryHide();
        }
    }
}
