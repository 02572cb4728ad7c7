/*
 * Every node keeps a fixed name, a Connection created in the constructor so Connect is never null,
 * and a RequestCreated event that only subclasses can raise, through OnRequestCreated, after
 * setting CurrentRequest.
 */
using System;
using GARDETOR.AsyncRequests;
using GARDETOR.Graphs.Nodes;

namespace GARDETOR.Graphs
{
    /// <summary>
    /// Base of every node: its name, the request it prepared last and its outgoing transitions.
    /// </summary>
    public abstract class Node : INode
    {
        public event Action<RequestCreatedEventArgs> RequestCreated;

        protected Node(string name)
        {
            Name = name;
            Connect = new Connection();
        }

        public string Name { get; private set; }

        public IAsyncRequest CurrentRequest { get; protected set; }

        public Connection Connect { get; private set; }

        public bool HasConnection
        {
            get { return Connect.Transitions.Count > 0; }
        }

        public bool IgnoreErrors { get; set; }

        public GraphCrawler GetCrawler()
        {
            return new GraphCrawler(this);
        }

        protected void OnRequestCreated()
        {
            // CurrentRequest is read at the time of the call, so it must be assigned first; with
            // no subscribers nothing happens.
            RequestCreated?.Invoke(new RequestCreatedEventArgs(this, CurrentRequest));
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
