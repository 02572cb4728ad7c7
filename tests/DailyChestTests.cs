/*
 * Checks the daily chest controller: its task finishing into a cooldown, and its rewarded video
 * going through request, show and reward. The video's events are recorded in order and compared
 * with one expected list.
 */
using System.Collections.Generic;
using GARDETOR.GOB.Ads.RewardedVideo;
using UnityEngine;
using Xunit;

public class DailyChestTests
{
    public DailyChestTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void DailyChestFinishesItsTaskWhichThenWaitsADay()
    {
        using (new StartedGame())
        {
            var chest = DailyChestController.Get;
            // At the start, the daily chest's task is template 519 and has no cooldown.
            Assert.Equal(519, chest.GetDailyChestTask().tplId);
            Assert.False(chest.TaskHasCooldown());

            chest.TryFinishTask();
            // Finishing goes through the server, so the test waits until the cooldown appears.
            StartedGame.RunUntil(chest.TaskHasCooldown);

            Assert.True(chest.GetDailyChestTask().IsFinished);
            // The cooldown ends at most a day (86400 seconds) after the current server time, and
            // the lower bound leaves 400 seconds of room.
            Assert.InRange(chest.GetTaskCooldownTime() - Utils.TimestampServer(), 86000, 86400);
        }
    }

    [Fact]
    public void DailyChestVideoIsRequestedShownAndRewardedOnce()
    {
        using (new StartedGame())
        {
            IRewardedVideo video = DailyChestController.Get.GetRewardedVideo();
            // Clears earlier handlers, so the list holds only the events raised in this test.
            video.ResetSubscriptions();
            var told = new List<string>();
            video.Requested += (v, result) => told.Add("requested " + result.Ok.Value);
            video.Started += v => told.Add("started");
            video.Finished += (v, result) => told.Add("finished " + result.Ok.Value);
            video.Rewarded += v => told.Add("rewarded");
            int shown = DailyAds.GetShown();

            video.Request();
            Assert.True(video.IsAvailable);
            video.Show();
            video.Reward();
            // The second Reward must not be reported or counted again: the list gets one
            // "rewarded" entry and the shown count rises by one.
            video.Reward();

            Assert.Equal(new[] { "requested True", "started", "finished CLOSE_FINISHED", "rewarded" }, told);
            Assert.Equal((shown + 1, StateType.Shown | StateType.Rewarded), (DailyAds.GetShown(), video.State));
        }
    }
}
