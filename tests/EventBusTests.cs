/*
 * Exercises the event bus and the dispatcher through the Engine test harness. xUnit builds a new
 * instance per test, so each test gets a freshly reset Engine with its own temp data path and a
 * GameManager object. The shared handler records each published text tagged with the managed
 * thread id it ran on. Comparing a record with Here(text), built on the test thread, shows whether
 * delivery was synchronous on the publishing thread or happened elsewhere. UI-thread delivery,
 * delayed tasks and main-thread invocations only run when a test advances frames with Engine.Step
 * or Engine.Run, so tests publish or post first and step afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using PrideRen.EventModel;
using PrideRen.EventModelUtils;
using PrideRen.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EventBusTests
{
    public class TextEvent : CompositeEvent<string>
    {
    }

    /// <summary>
    /// Field initializers run before the constructor body, so this event is fetched before
    /// Engine.Reset is called.
    /// </summary>
    private readonly TextEvent _event = GlobalEvents.GetEvent<TextEvent>();
    private readonly List<string> _got = new List<string>();
    private readonly Action<string> _handler;

    public EventBusTests()
    {
        Engine.Reset();
        // A GUID folder under the temp path keeps each test's data directory apart from every
        // other test's.
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "EventBusTests", Guid.NewGuid().ToString("N"));
        new GameObject("GameManager").AddComponent<GameManager>();
        _handler = text =>
        {
            // The lock is needed because the background-thread test runs the handler on a pool
            // thread while the test thread later reads _got.
            lock (_got)
            {
                _got.Add(text + "@" + Environment.CurrentManagedThreadId);
            }
        };
    }

    /// <summary>
    /// Builds the record the handler would write had it run on the calling thread; for example,
    /// Here("one") on thread 7 gives "one@7".
    /// </summary>
    private string Here(string text)
    {
        return text + "@" + Environment.CurrentManagedThreadId;
    }

    [Fact]
    public void PublisherThreadSubscriberRunsAtOnceUnlessItsFilterBlocks()
    {
        // The last argument is a filter: "blocked" fails text != "blocked" and is dropped. "one"
        // is recorded with the test thread's id, because PublisherThread delivery runs inside
        // Publish.
        using (_event.Subscribe(_handler, ThreadOption.PublisherThread, true, text => text != "blocked"))
        {
            _event.Publish("one");
            _event.Publish("blocked");
        }

        Assert.Equal(new[] { Here("one") }, _got);
    }

    [Fact]
    public void DisposedTokenEndsTheSubscription()
    {
        // Disposing the returned token is expected to remove the handler, so Contains flips from
        // true to false and the later Publish records nothing.
        SubscriptionToken token = _event.Subscribe(_handler, true);
        Assert.True(_event.Contains(_handler));

        token.Dispose();
        _event.Publish("late");

        Assert.False(_event.Contains(_handler));
        Assert.Empty(_got);
    }

    [Fact]
    public void DroppedWeaklyHeldSubscriberNoLongerReceives()
    {
        // The collect, finalizer wait, collect sequence gives the GC every chance to reclaim the
        // listener before the second publish.
        WeakReference listener = SubscribeListenerAndPublish("one");
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();

        _event.Publish("two");

        Assert.False(listener.IsAlive);
        Assert.Equal(new[] { Here("one") }, _got);
    }

    /// <summary>
    /// NoInlining keeps listener a local of this frame only, so once the method returns no stack
    /// slot of the caller still refers to it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private WeakReference SubscribeListenerAndPublish(string text)
    {
        var listener = new Listener(_handler);
        // The method group's delegate targets listener, and this subscription is made without the
        // true flag passed elsewhere. The test expects that the event then does not keep the
        // listener alive.
        _event.Subscribe(listener.Take);
        _event.Publish(text);
        return new WeakReference(listener);
    }

    private class Listener
    {
        private readonly Action<string> _handler;

        public Listener(Action<string> handler)
        {
            _handler = handler;
        }

        public void Take(string text)
        {
            _handler(text);
        }
    }

    [Fact]
    public void UiThreadSubscriberRunsAtTheNextFramesDispatcherPass()
    {
        // UIThread delivery is deferred: nothing is recorded right after Publish. The record
        // appears after one Engine.Step, with the test thread's id, since it matches Here.
        using (_event.Subscribe(_handler, ThreadOption.UIThread))
        {
            _event.Publish("ui");
            Assert.Empty(_got);

            Engine.Step();
        }

        Assert.Equal(new[] { Here("ui") }, _got);
    }

    [Fact]
    public void BackgroundThreadSubscriberRunsOnAPoolThread()
    {
        // The event lets the test thread wait for the pool thread, for at most 5000 ms, before
        // checking _got.
        var done = new ManualResetEventSlim();
        Action<string> handler = text =>
        {
            _handler(text);
            done.Set();
        };
        using (_event.Subscribe(handler, ThreadOption.BackgroundThread, true))
        {
            _event.Publish("bg");
            Assert.True(done.Wait(5000));
        }

        Assert.Single(_got);
        // Inequality with Here shows the handler ran on a thread other than the test thread.
        Assert.NotEqual(Here("bg"), _got[0]);
    }

    [Fact]
    public void MainUpdateComesEachFrameUntilTheSceneChanges()
    {
        int frames = 0;
        Action tick = () => frames++;
        // Three frames count 3, the step after LoadScene adds nothing, and tick is gone from
        // MainUpdate afterwards, so the scene change ended the subscription.
        OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(tick);

        Engine.Run(3);
        SceneManager.LoadScene("Battle");
        Engine.Step();

        Assert.Equal(3, frames);
        Assert.False(GlobalEvents.GetEvent<MainUpdate>().Contains(tick));
    }

    [Fact]
    public void DelayedTaskRunsOnceItsDelayHasPassedInFrameTime()
    {
        bool ran = false;
        // The delay is measured in frame time: after the first 0.06 s step only 60 ms have passed,
        // too early; after the second 120 ms have passed, so the task runs.
        Dispatcher.Current.PostTask(() => ran = true, TimeSpan.FromMilliseconds(100));

        Engine.Step(0.06f);
        Assert.False(ran);
        Engine.Step(0.06f);
        Assert.True(ran);
    }

    [Fact]
    public void BackgroundTaskReachesTheMainThreadAtTheNextUpdate()
    {
        var posted = new ManualResetEventSlim();
        string ranAt = null;
        // The background task only queues work for the main thread, so ranAt stays null until the
        // next Engine.Step runs it on the test thread, where it matches Here("main").
        Dispatcher.Current.PostBackgroundTask(() =>
        {
            Dispatcher.Current.InvokeOnMainThread(() => ranAt = Here("main"));
            posted.Set();
        });

        Assert.True(posted.Wait(5000));
        Assert.Null(ranAt);
        Engine.Step();
        Assert.Equal(Here("main"), ranAt);
    }

    [Fact]
    public void BackgroundTaskRunsAfterOneThatThrew()
    {
        var ran = new ManualResetEventSlim();
        // The first task throws. The second posted task must still run, which shows the background
        // worker keeps going after a failing task.
        Dispatcher.Current.PostBackgroundTask(() => throw new InvalidOperationException("broken"));
        Dispatcher.Current.PostBackgroundTask(ran.Set);

        Assert.True(ran.Wait(5000));
    }
}
