using System;
using System.IO;
using System.Threading;
using Metrics;
using UnityEngine;
using Xunit;

public class MetricsTests
{
    private class Source : GameEventsAdapter
    {
        public override void Start()
        {
        }

        public override void Stop()
        {
        }

        public void Raise(MetricEvent metricEvent)
        {
            OnMetricEventCreated(metricEvent);
        }
    }

    private readonly IntegrationDevToDev _d2d = new IntegrationDevToDev();
    private readonly IntegrationFacebook _fb = new IntegrationFacebook();
    private readonly IntegrationAppsFlyer _af = new IntegrationAppsFlyer();
    private readonly Source _source = new Source();

    public MetricsTests()
    {
        Engine.Reset();
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "MetricsTests", Guid.NewGuid().ToString("N"));
        new GameObject("GameManager").AddComponent<GameManager>();

        MetricsManager manager = MetricsManager.Get;
        manager.Clear();
        manager.RegisterAdapter(_source);
        manager.RegisterService(new FacebookServiceBuilder(_fb).Build());
        manager.RegisterService(new D2DServiceBuilder(_d2d).Build());
        manager.RegisterService(new AppsFlyerServiceBuilder(_af).Build());
        manager.Start();
    }

    private void InitializeAll()
    {
        _fb.Initialize();
        _d2d.Initialize();
        _af.Initialize();
    }

    /// <summary>
    /// Raises the event off the main thread, as a game event may be, and runs one frame.
    /// </summary>
    private void RaiseAndStep(MetricEvent metricEvent)
    {
        var thread = new Thread(() => _source.Raise(metricEvent));
        thread.Start();
        thread.Join();
        Engine.Step();
    }

    [Fact]
    public void PurchaseReachesAllThreeServicesOnTheNextFrame()
    {
        InitializeAll();
        var purchase = new Purchase(4.99f, "USD", "gems_100", "order-1");

        var thread = new Thread(() => _source.Raise(purchase));
        thread.Start();
        thread.Join();
        Assert.Equal(new[] { "Initialize" }, _d2d.Calls);

        Engine.Step();

        Assert.Equal(new[] { "Initialize", "RealPayment order-1 4.99 gems_100 USD" }, _d2d.Calls);
        Assert.Equal(new[] { "Initialize", "LogPurchase 4.99 USD {price=4.99, name=gems_100, currency=USD, orderId=order-1}" }, _fb.Calls);
        Assert.Equal(new[] { "Initialize", "SendPayment USD 4.99" }, _af.Calls);
    }

    [Fact]
    public void EventWaitsForInitializationAndKeepsItsTimestamp()
    {
        var levelup = new Levelup(5);
        var finish = new TutorialFinish();
        string[] facebookExpected =
        {
            "Initialize",
            $"LogAppEvent fb_mobile_level_achieved {{fb_level=5}} {levelup.Timestamp}",
            $"LogAppEvent fb_mobile_tutorial_completion {{fb_success=True}} {finish.Timestamp}"
        };
        RaiseAndStep(levelup);
        RaiseAndStep(finish);
        Assert.Empty(_d2d.Calls);
        Assert.Empty(_fb.Calls);

        Thread.Sleep(1100);
        InitializeAll();

        Assert.Equal(new[] { "Initialize", "LevelUp 5", "TutorialFinish" }, _d2d.Calls);
        Assert.Equal(facebookExpected, _fb.Calls);
        Assert.Equal(new[] { "Initialize", "SendTutorialFinished" }, _af.Calls);
    }

    [Fact]
    public void DisabledIntegrationGetsNothingEvenOnceInitialized()
    {
        _d2d.SetDisabled();
        RaiseAndStep(new Levelup(2));
        InitializeAll();
        RaiseAndStep(new Levelup(3));

        Assert.Equal(new[] { "Initialize" }, _d2d.Calls);
        Assert.Equal(3, _fb.Calls.Count);
    }

    [Fact]
    public void NullOrUnlistenedEventReachesNoServiceAndClearStopsDelivery()
    {
        InitializeAll();
        RaiseAndStep(null);
        RaiseAndStep(new AppLaunch());
        MetricsManager.Get.Clear();
        RaiseAndStep(new Levelup(2));

        Assert.Equal(new[] { "Initialize" }, _d2d.Calls);
        Assert.Equal(new[] { "Initialize" }, _fb.Calls);
    }
}
