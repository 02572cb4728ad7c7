/*
 * Tests the graph crawler and an account controller's init retry. Each graph test builds nodes
 * over a Board blackboard whose actions record visits or pass data on, and links them with
 * transitions. It then calls PrepareNewRequest on the start node, gets a crawler from it and
 * starts it. Every node request here is created already resolved or failed, so results are checked
 * right after Start without stepping frames.
 */
using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Authentication.AccountController;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.Web;
using GARDETOR.Graphs;
using GARDETOR.Graphs.Exceptions;
using Xunit;

public class GraphTests
{
    /// <summary>
    /// Blackboard shared by the nodes of one graph: HasAccount steers transition conditions and
    /// Visited records the order in which nodes ran.
    /// </summary>
    private class Board
    {
        public bool HasAccount;
        public List<string> Visited = new List<string>();
    }

    /// <summary>
    /// Records the node's name and returns an already resolved request, so the node finishes
    /// synchronously.
    /// </summary>
    private static IAsyncRequest Visit(Board board, string name)
    {
        board.Visited.Add(name);
        return AsyncRequest.GetResolved();
    }

    [Fact]
    public void CrawlTakesTheFirstTransitionWhoseConditionPasses()
    {
        // Both cases run. Without an account, start's transition to create passes and the path is
        // start, create, enter. With an account, that condition fails and the second transition
        // leads straight to enter.
        foreach (bool hasAccount in new[] { false, true })
        {
            var graph = new Graph<Board>(new Board { HasAccount = hasAccount });
            var start = graph.CreateNode("start", b => Visit(b, "start"));
            var create = graph.CreateNode("create", b => Visit(b, "create"));
            var enter = graph.CreateNode("enter", b => Visit(b, "enter"));
            start.AddTransition(create).SetCondition(b => !b.HasAccount);
            start.AddTransition(enter).SetCondition(b => b.HasAccount);
            create.AddTransition(enter);

            start.PrepareNewRequest();
            var crawler = start.GetCrawler();
            crawler.Start();

            Assert.True(crawler.Resolved);
            Assert.Equal(hasAccount ? new[] { "start", "enter" } : new[] { "start", "create", "enter" }, graph.Blackboard.Visited);
        }
    }

    [Fact]
    public void ExitDataReachesTheNextNode()
    {
        var graph = new Graph<Board>(new Board());
        // The "abc" resolved by this node's request reaches the next node's action as its data
        // argument.
        var token = graph.CreateNodeWithExitData<string>("token", b => AsyncRequest<string>.GetResolved("abc"));
        string received = null;
        var use = graph.CreateNode<string>("use", (data, b) => { received = data; return AsyncRequest.GetResolved(); });
        token.AddTransition(use);

        token.PrepareNewRequest();
        var crawler = token.GetCrawler();
        crawler.Start();

        Assert.True(crawler.Resolved);
        Assert.Equal("abc", received);
    }

    [Fact]
    public void FailedNodeFailsTheCrawlUnlessItIgnoresErrors()
    {
        foreach (bool ignore in new[] { false, true })
        {
            var graph = new Graph<Board>(new Board());
            var broken = graph.CreateNode("broken", b => AsyncRequest.GetFailed(new Exception("down")));
            var next = graph.CreateNode("next", b => Visit(b, "next"));
            broken.AddTransition(next);
            // With IgnoreErrors false, the failure surfaces as a GraphException with the original
            // "down" as InnerException, and next never runs. With true, the crawl moves on to next
            // and resolves.
            broken.IgnoreErrors = ignore;

            broken.PrepareNewRequest();
            var crawler = broken.GetCrawler();
            crawler.Start();

            if (ignore)
            {
                Assert.True(crawler.Resolved);
                Assert.Equal(new[] { "next" }, graph.Blackboard.Visited);
            }
            else
            {
                Assert.True(crawler.Failed);
                Assert.IsType<GraphException>(crawler.Error);
                Assert.Equal("down", crawler.Error.InnerException.Message);
                Assert.Empty(graph.Blackboard.Visited);
            }
        }
    }

    /// <summary>
    /// Init fails on the first call and succeeds after that, counting calls in Inits. The other
    /// members return null because only Init is exercised.
    /// </summary>
    private class OfflineOnceController : AccountControllerBase
    {
        public int Inits;

        protected override IAsyncRequest InitInternal()
        {
            return ++Inits == 1 ? AsyncRequest.GetFailed(new Exception("offline")) : AsyncRequest.GetResolved();
        }

        public override string GetUserName() { return null; }
        public override IAsyncRequest<RequestAnswer<AccountInfo>> GetAccount() { return null; }
        public override IAsyncRequest<RequestAnswer<AccountInfo>> Login() { return null; }
        public override IAsyncRequest<RequestAnswer<AccountInfo>> CreateAccount() { return null; }
    }

    [Fact]
    public void AccountControllerInitsAgainAfterAFailedInit()
    {
        var controller = new OfflineOnceController();
        // The second Init must call InitInternal again rather than keep the failed result, so
        // Inits ends at 2 and IsInitialized is true.
        controller.Init().Start();
        controller.Init().Start();

        Assert.Equal((2, true), (controller.Inits, controller.IsInitialized));
    }

    [Fact]
    public void CrawlRefusesAStartNodeWithoutAPreparedRequest()
    {
        var graph = new Graph<Board>(new Board());
        // This node was never given PrepareNewRequest, so the crawl is expected to fail with a
        // GraphException.
        var crawler = graph.CreateEmpty("start").GetCrawler();
        crawler.Start();

        Assert.True(crawler.Failed);
        Assert.IsType<GraphException>(crawler.Error);
    }
}
