/*
 * Runs a graph as one asynchronous request. It starts at a node whose request has been prepared
 * but not started. On each finish it records the node, chooses an outgoing transition, lets that
 * transition prepare the next node's request, and starts it. The crawler resolves when a node has
 * no transition to take. It fails when a node fails without IgnoreErrors or a transition throws,
 * and cancels when a node's request is canceled. _currentNode is shared between the start path and
 * the finish handler, and always names the node whose request is running.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.Common;
using GARDETOR.Graphs.Exceptions;
using GARDETOR.Graphs.Nodes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace GARDETOR.Graphs
{

    /// <summary>
    /// Crawls between nodes.
    /// </summary>
    public class GraphCrawler: AsyncRequest
    {
        private INode _currentNode;
        /// <summary>
        /// Names of the nodes whose requests have finished, in finish order. A node reached twice
        /// appears twice.
        /// </summary>
        private System.Collections.Generic.List<string> _crawledPath;

        /// <summary>
        /// Called as (previous, next) before each switch. For the start node both arguments are the
        /// same node.
        /// </summary>
        public Action<INode, INode> NodeChanging;

        public GraphCrawler(INode currentNode)
            :base()
        {
            _currentNode = currentNode;
            _crawledPath = new List<string>();

            Name = "Graph crawler";

            SetMainProcess(MainProcess);
        }

        public INode GetCurrentNode()
        {
            return _currentNode;
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes by callers alter the path the crawler
        /// reports.
        /// </summary>
        public List<string> GetCrawledPath()
        {
            return _crawledPath;
        }

        /// <summary>
        /// Example: with path [A, B] and current node C, this gives "Current node: C. Passed nodes:
        /// A-&gt;B".
        /// </summary>
        public string GetCrawledPathString()
        {
            StringBuilder makedString = new StringBuilder();
            makedString.Append($"Current node: {_currentNode?.Name}. Passed nodes: ");

            int countOfNodes = _crawledPath.Count;

            if (countOfNodes == 0)
            {
                makedString.Append("No nodes passed.");
                return makedString.ToString();
            }

            makedString.Append(_crawledPath[0]);

            for (int i = 1; i < countOfNodes; i++)
            {
                makedString.Append("->" + _crawledPath[i]);
            }

            return makedString.ToString();
        }

        private void MainProcess()
        {
            // The start node's request must exist and be unstarted, so a caller has to call
            // PrepareNewRequest on it first.
            if (_currentNode.CurrentRequest == null)
            {
                throw new GraphException("Start node request can't be null");
            }

            if (_currentNode.CurrentRequest.State != AsyncRequestState.NotStarted)
            {
                throw new GraphException("Start node request shouldn't be started");
            }

            // Passes the start node as both previous and next, so NodeChanging first fires with
            // the same node twice.
            StartNextNode(_currentNode);
        }

        private void NodeRequestFinished_Handler(IAsyncRequest asyncRequest)
        {
            // Recorded before any error handling, so a failure message's path ends with the failed
            // node.
            _crawledPath.Add(_currentNode.Name);

            Transition transition = null;

            if (asyncRequest.Failed)
            {
                // With IgnoreErrors the node's error is only recorded, and the crawl goes on along
                // the transitions as if the node had succeeded.
                if (_currentNode.IgnoreErrors)
                    AddUnhandledException(_currentNode.CurrentRequest.Error);
                else
                {
                    string metothingName = $"\"{_currentNode.Name}\"";
                    GraphException graphException = new GraphException($"Current node {metothingName} failed. Passed path = {GetCrawledPathString()}",
                        _currentNode.CurrentRequest.Error);
                    Fail(graphException);
                    return; 
                }
            }

            // Canceling a node cancels the whole crawl, and no transition is taken.
            if (asyncRequest.Canceled)
            {
                Cancel();
                return;
            }

            // A throwing condition (wrapped by Transition.Check) or request factory fails the
            // crawler, and the message names the node and the transition.
            try
            {
                if (_currentNode.HasConnection)
                {
                    transition = _currentNode.Connect.ChooseNext();
                    // This re-checks the condition and, when it passes, builds the next node's
                    // request, so that request is fresh when started below.
                    transition?.TryCreateNextRequest();
                }
            }
            catch (Exception ex) 
            {
                string nodeName = _currentNode?.Name;
                string nodeType = _currentNode?.GetType().GetFriendlyName();
                GraphException graphException = new GraphException($"Can't move from \"{nodeName}\" of type {nodeType} through the transition. "
                    + $"Transition info: {transition}\n", ex);
                Fail(graphException);
                return;
            }

            //Конец графа. Переходов не найдено
            if(transition == null)
            {
                Resolve();
                return; 
            }

            StartNextNode(transition.To);
        }

        /// <summary>
        /// Handlers are attached before Start, so a request that finishes at once still reaches
        /// NodeRequestFinished_Handler. Each node's request is new per visit, so the handlers are
        /// not stacked up.
        /// </summary>
        private void StartNextNode(INode node)
        {
            OnNodeChanging(_currentNode, node);

            _currentNode = node;

            _currentNode.CurrentRequest.AddStateChangedHandler(NodeRequestFinished_Handler, AsyncRequestState.Finished);
            _currentNode.CurrentRequest.AddCallbackExceptionHandler(CallbackExceptions_Handler);
            _currentNode.CurrentRequest.Start();
        }

        private void OnNodeChanging(INode prevNode, INode nextNode)
        {
            NodeChanging?.Invoke(prevNode, nextNode);
        }

        /// <summary>
        /// Takes only the newest handler exception, since this runs once for each one raised.
        /// </summary>
        private void CallbackExceptions_Handler(IAsyncRequest asyncRequest)
        {
            AddUnhandledException(asyncRequest.HandlerExceptions.LastOrDefault());
        }
    }
}
