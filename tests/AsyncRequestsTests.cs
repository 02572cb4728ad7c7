/*
 * Exercises the async request library's composites on requests that do no work of their own. A
 * list collects its children's data, and a queue runs its children in turn. Handlers are filtered
 * by finish result, and a producer-consumer controller shares one worker between requests on the
 * same key. Pending gives a request with an empty main process, so it stays in progress until the
 * test resolves, fails or cancels it by hand. Only the last test involves other threads, and it
 * waits on a CountdownEvent with a ten-second limit.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.ProducerConsumer;
using Xunit;

public class AsyncRequestsTests
{
    /// <summary>
    /// Hands the same request out twice, as the result and through out, so one call can both add it
    /// to a composite and keep a handle to it.
    /// </summary>
    private static AsyncRequest Pending(out AsyncRequest request)
    {
        request = new AsyncRequest();
        request.SetMainProcess(() => { });
        return request;
    }

    [Fact]
    public void ListResolvesWithChildrenDataInCreationOrder()
    {
        var list = new AsyncRequestList<IAsyncRequest>();
        list.AddRequest(Pending(out var first));
        list.AddRequest(Pending(out var second));
        list.Start();

        // Resolving the second child first leaves the list unfinished while the first is pending.
        // Data still follows the order of adding, giving a then b.
        second.Resolve("b");
        Assert.False(list.Finished);
        first.Resolve("a");

        Assert.True(list.Resolved);
        Assert.Equal(new List<object> { "a", "b" }, list.Data);
    }

    [Fact]
    public void ListWaitsForEveryChildUnlessFailOnAnyError()
    {
        var tolerant = new AsyncRequestList<IAsyncRequest>();
        // Without FailOnAnyError, a child that is already failed does not end the list. The list
        // resolves once the other child does, and keeps the child's exception in
        // ProcessExceptions.
        tolerant.AddRequest(AsyncRequest.GetFailed(new Exception("child")));
        tolerant.AddRequest(Pending(out var other));
        tolerant.Start();
        Assert.False(tolerant.Finished);
        other.Resolve();
        Assert.True(tolerant.Resolved);
        Assert.Single(tolerant.ProcessExceptions);

        var strict = new AsyncRequestList<IAsyncRequest> { FailOnAnyError = true };
        strict.AddRequest(Pending(out var running));
        // With FailOnAnyError, the failed child fails the whole list as soon as Start runs. The
        // list takes on that child's error and cancels the child still running.
        strict.AddRequest(AsyncRequest.GetFailed(new Exception("child")));
        strict.Start();
        Assert.True(strict.Failed);
        Assert.Equal("child", strict.Error.Message);
        Assert.True(running.Canceled);
    }

    [Fact]
    public void QueueRunsChildrenInTurnAndEndsOnFailedOrCanceledChild()
    {
        var queue = new AsyncRequestQueue();
        bool thirdCreated = false;
        queue.AddRequest(Pending(out var first));
        // The later children are given as factories, so the flag set in the third factory shows
        // whether the queue went past the failed second child.
        queue.AddRequest(() => AsyncRequest.GetFailed(new InvalidOperationException("second")));
        queue.AddRequest(() => { thirdCreated = true; return AsyncRequest.GetResolved(); });
        queue.Start();

        Assert.True(queue.InProgress);
        // Resolving the first child makes the queue create the second, which is already failed.
        // The queue therefore fails with that InvalidOperationException and never calls the third
        // factory.
        first.Resolve();
        Assert.True(queue.Failed);
        Assert.IsType<InvalidOperationException>(queue.Error);
        Assert.False(thirdCreated);

        var canceled = new AsyncRequestQueue();
        canceled.AddRequest(Pending(out var child));
        canceled.Start();
        child.Cancel();
        Assert.True(canceled.Canceled);
    }

    [Fact]
    public void FinishResultHandlersFollowTheirMask()
    {
        var calls = new List<string>();
        // Each pass ends a fresh request in a different way: resolve, then fail, then cancel.
        foreach (var finish in new Action<AsyncRequest>[] { r => r.Resolve(), r => r.Fail(new Exception()), r => r.Cancel() })
        {
            Pending(out var request);
            request.AddStateChangedHandler(r => calls.Add("any"), AsyncRequestFinishResult.InAnyCase);
            request.AddStateChangedHandler(r => calls.Add("ok"), AsyncRequestFinishResult.Success);
            request.Start();
            finish(request);
        }
        // The InAnyCase handler fires on all three ends, and the Success handler fires only on the
        // resolve. Handlers run in the order they were added, which gives any, ok, any, any.
        Assert.Equal(new[] { "any", "ok", "any", "any" }, calls);
    }

    [Fact]
    public void UserRequestsOnOneKeyShareOneWorker()
    {
        var controller = new ProducerConsumerController<string>("test", new ConsumerSettings(new ThreadAsyncProcessProvider()));
        int workersCreated = 0;
        Func<IAsyncRequest> workerCreator = () =>
        {
            // The count uses Interlocked because the creator may run on a worker thread of the
            // provider.
            Interlocked.Increment(ref workersCreated);
            var worker = new AsyncRequest();
            worker.SetMainProcess(r => r.Resolve("payload"));
            return worker;
        };
        try
        {
            // Both user requests register under the same key with the same creator. The test
            // expects one worker to be created and both requests to get its "payload".
            var a = controller.RegisterRequest("key", new AsyncRequest(), workerCreator);
            var b = controller.RegisterRequest("key", new AsyncRequest(), workerCreator);
            var done = new CountdownEvent(2);
            a.AddStateChangedHandler(r => done.Signal(), AsyncRequestState.Finished);
            b.AddStateChangedHandler(r => done.Signal(), AsyncRequestState.Finished);
            a.Start();
            b.Start();

            // The handlers signal on AsyncRequestState.Finished, so this returns once both user
            // requests end, or fails after ten seconds.
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(1, workersCreated);
            Assert.Equal("payload", a.Data);
            Assert.Equal("payload", b.Data);
        }
        finally
        {
            // Shutdown sits in finally so the controller is stopped even when an assertion above
            // throws.
            controller.Shutdown();
        }
    }
}
