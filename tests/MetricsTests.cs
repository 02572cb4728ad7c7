/*
 * Checks how game events reach the recording analytics integrations for DevToDev, Facebook and
 * AppsFlyer. Each test either starts a GameManager, which builds the integration hub, or replaces
 * the metrics manager's hub with fresh integrations through MetricsManagerInitializer. Events
 * published from a worker thread are delivered only on the next engine step, so most tests publish
 * through PublishAndStep. Tests that swap the hub clear the metrics manager before and after.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Metrics;
using PrideRen.EventModel;
using StandInServers;
using UnityEngine;
using Xunit;

public class MetricsTests : IDisposable
{
    public MetricsTests()
    {
        Engine.Reset();
        // A fresh data path for each test keeps files written in one test out of the next.
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "MetricsTests", Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    private static T Started<T>() where T : RecordingIntegration
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        // Adding the component starts the game manager, whose integration hub then holds the
        // recording integration asked for.
        return GameManager.Get.Integrations.GetIntegration<T>();
    }

    /// <summary>
    /// Publishes off the main thread, as game events may be, and runs one frame.
    /// </summary>
    private static void PublishAndStep(Action publish)
    {
        var thread = new Thread(() => publish());
        thread.Start();
        thread.Join();
        Engine.Step();
    }

    [Fact]
    public void StartReportsTheFirstLaunchAndALevelUpReachesDevToDevAndFacebookOnTheNextFrame()
    {
        var d2d = Started<IntegrationDevToDev>();
        var fb = GameManager.Get.Integrations.GetIntegration<IntegrationFacebook>();
        Engine.Step();
        // The second call recorded after the first frame is the first-launch custom event.
        Assert.Contains("CustomEvent Install_custom", d2d.Calls[1]);
        d2d.Calls.Clear();
        fb.Calls.Clear();

        var thread = new Thread(() => GlobalEvents.GetEvent<LevelUpEvent>().Publish(new LevelUpArgs { levelType = UserLevelTypes.BASE_LEVEL, oldLevel = 3, newLevel = 4 }));
        thread.Start();
        thread.Join();
        // Because the event was published off the main thread, it is held until the next frame.
        Assert.Empty(d2d.Calls);
        Engine.Step();

        Assert.Equal(new[] { "LevelUp 4" }, d2d.Calls);
        Assert.StartsWith("LogAppEvent fb_mobile_level_achieved {fb_level=4}", fb.Calls.Single());
    }

    [Fact]
    public void ANewUserIsLevelOneAndExperienceThatRaisesTheLevelSendsTheLevelUp()
    {
        using (var game = new StartedGame())
        {
            var d2d = GameManager.Get.Integrations.GetIntegration<IntegrationDevToDev>();
            Assert.Equal(1, UserStorage.Get.CurrentUser.GetLevel());

            // Changing the server-side user data as shown lifts the user to level 2, which
            // DevToDev then records.
            game.Game.ChangeUserData(StoreTests.Player(game), ServerState.Map(("user", ServerState.Map(("attrs", ServerState.Map(("100", 150)))))));
            StartedGame.RunUntil(() => d2d.Calls.Contains("LevelUp 2"));
        }
    }

    [Fact]
    public void PurchaseReachesAllThreeServices()
    {
        var d2d = Started<IntegrationDevToDev>();
        var fb = GameManager.Get.Integrations.GetIntegration<IntegrationFacebook>();
        var af = GameManager.Get.Integrations.GetIntegration<IntegrationAppsFlyer>();
        Engine.Step();

        PublishAndStep(() => GlobalEvents.GetEvent<GameServicesInAppPurchasedEvent>().Publish(new GameServicesInAppPurchasedEvent.Args { price = 4.99f, priceCurrencyCode = "USD", productId = "gems_100", orderId = "order-1" }));

        Assert.Equal("RealPayment order-1 4.99 gems_100 USD", d2d.Calls.Last());
        Assert.Equal("LogPurchase 4.99 USD {price=4.99, name=gems_100, currency=USD, orderId=order-1}", fb.Calls.Last());
        Assert.Equal("SendPayment USD 4.99", af.Calls.Last());
    }

    [Fact]
    public void EventsWaitForTheirServiceToInitializeAndKeepTheirTimestamp()
    {
        Started<IntegrationDevToDev>();
        // Clears the manager so that the fresh hub below replaces the one GameManager built.
        MetricsManager.Get.Clear();
        var d2d = new IntegrationDevToDev();
        var fb = new IntegrationFacebook();
        MetricsManagerInitializer.InitializeManager(new IntegrationHub(fb, d2d));
        PublishAndStep(() => GlobalEvents.GetEvent<LevelUpEvent>().Publish(new LevelUpArgs { levelType = UserLevelTypes.BASE_LEVEL, oldLevel = 1, newLevel = 2 }));
        long raisedAt = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Facebook isn't initialized yet, so the event waits.
        Assert.Empty(fb.Calls);

        // Waiting over a second before initializing lets the stamp check tell the time the event
        // was raised from the time it was delivered.
        Thread.Sleep(1100);
        fb.Initialize();

        string levelUp = fb.Calls.Single(c => c.Contains("fb_mobile_level_achieved"));
        long stamp = long.Parse(levelUp.Split(' ').Last());
        // The stamp lies within a second of when the event was raised, so the queued event kept
        // its original time.
        Assert.InRange(stamp, raisedAt - 1, raisedAt);
        // DevToDev is never initialized here, so it still gets nothing.
        Assert.Empty(d2d.Calls);
        // Clearing again keeps these hand-made integrations out of later tests.
        MetricsManager.Get.Clear();
    }

    [Fact]
    public void DisabledIntegrationGetsNothing()
    {
        Started<IntegrationDevToDev>();
        MetricsManager.Get.Clear();
        var d2d = new IntegrationDevToDev();
        d2d.SetDisabled();
        MetricsManagerInitializer.InitializeManager(new IntegrationHub(d2d));
        d2d.Initialize();
        PublishAndStep(() => GlobalEvents.GetEvent<LevelUpEvent>().Publish(new LevelUpArgs { levelType = UserLevelTypes.BASE_LEVEL, oldLevel = 1, newLevel = 2 }));

        // A disabled integration still records its own Initialize but receives no events.
        Assert.Equal(new[] { "Initialize" }, d2d.Calls);
        MetricsManager.Get.Clear();
    }

    [Fact]
    public void RewardedVideoAndIgnoredLevelChangesReachOnlyWhatTheAdapterMaps()
    {
        var d2d = Started<IntegrationDevToDev>();
        Engine.Step();
        d2d.Calls.Clear();

        // A level change from 0 to 1 is not sent. The rewarded video becomes one custom event that
        // names its advert type.
        PublishAndStep(() => GlobalEvents.GetEvent<LevelUpEvent>().Publish(new LevelUpArgs { levelType = UserLevelTypes.BASE_LEVEL, oldLevel = 0, newLevel = 1 }));
        PublishAndStep(() => GlobalEvents.GetEvent<RewardedVideoEvent>().Publish(new RewardedVideoEvent.Args { EventType = RewardedVideoEvent.EventType.VideoAdvertFinish, AdvertType = "dailyChest", RewardItem = "chest" }));

        Assert.StartsWith("CustomEvent VideoAdvertFinish", d2d.Calls.Single());
        Assert.Contains("dailyChest", d2d.Calls.Single());
    }
}
