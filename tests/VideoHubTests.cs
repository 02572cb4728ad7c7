/*
 * Checks the video hub window. Show does nothing until the server sets the user's videohub flag;
 * then the window lists the videos, focuses the first and loads its picture. On hide it records
 * the watched video in the user's custom data and opens the hub's URL.
 */
using System.Collections.Generic;
using System.Linq;
using PrideRen.EventModel;
using StandInServers;
using UnityEngine;
using Xunit;

public class VideoHubTests
{
    [Fact]
    public void VideoHubShowsWhenItsConditionHoldsThenListsFocusesAndOpensItsVideos()
    {
        using (var game = new StartedGame())
        {
            NTVVideoHubWindow.Show();
            // Without the flag, Show opens no window.
            Assert.False(evbenia.UI.WindowManager.Get.HasWindow(NTVVideoHubWindow.windowType));

            game.Game.ChangeUserData(StoreTests.Player(game), ServerState.Map(("user", ServerState.Map(("flags", ServerState.Map(("videohub", true)))))));
            // Waits until the pushed user data reaches the client before showing again.
            StartedGame.RunUntil(NTVVideoHubWindow.CanShow);
            string watched = null;
            bool opened = false;
            // Both subscriptions are made before Show, so the open event raised while showing is
            // caught.
            GlobalEvents.GetEvent<VideoHubWatchedEvent>().Subscribe(id => watched = id, true);
            GlobalEvents.GetEvent<VideoHubOpenEvent>().Subscribe(() => opened = true, true);

            NTVVideoHubWindow.Show();
            var window = StoreTests.Shown(NTVVideoHubWindow.windowType);
            var rows = StoreTests.Child<NTVVerticalLayout>(window, "_videoList/_content").GetComponentsInChildren<VideoItem>();
            var main = StoreTests.Child<VideoMain>(window, "_videoMain");
            StartedGame.RunUntil(() => StoreTests.Child<UITexture>(main, "_videoPicture").mainTexture != null);

            Assert.True(opened);
            Assert.Equal(new[] { "Season trailer", "Tips and tricks" }, rows.Select(row => StoreTests.Child<UILabel>(row, "_videoName").text));
            // The first video is focused: its "new" badge is hidden and its background shown, the
            // reverse of the second video.
            Assert.Equal(new[] { 0f, 1f }, rows.Select(row => StoreTests.Child<UIBadgeWidget>(row, "_videoNewBadge").alpha));
            Assert.Equal(new[] { 1f, 0f }, rows.Select(row => StoreTests.Child<UISprite>(row, "_videoBackground").alpha));
            Assert.Equal(("Season trailer", "Studio", 320), (StoreTests.Child<UILabel>(main, "_videoName").text, StoreTests.Child<UILabel>(main, "_videoChannel").text,
                StoreTests.Child<UITexture>(main, "_videoPicture").mainTexture.width));

            StoreTests.Click(StoreTests.Child<FastAndFuriousButton>(main, "_videoButton"));
            StoreTests.Click(StoreTests.Child<FastAndFuriousButton>(window, "_videoButton"));
            var errors = new List<string>();
            // Exceptions during hide arrive through Unity's log rather than being thrown here, so
            // they are collected and asserted empty.
            Application.logMessageReceived += (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
            window.TryHide();
            // Hiding saves "video.v1" as seenNotifications on the server profile; one more frame
            // runs before the watched id and the opened URL are checked.
            StartedGame.RunUntil(() => StoreTests.Player(game).Profile["customData"].ExtractString("seenNotifications") == "video.v1");
            Engine.Step();

            Assert.Equal(("v1", "https://example.org/videohub"), (watched, Engine.OpenedUrl));
            Assert.Empty(errors);
        }
    }
}
