using GARDETOR.AsyncRequests;

namespace GARDETOR.Graphs
{
    /// <summary>
    /// Event data pairing a node with the request it has just created.
    /// </summary>
    public class RequestCreatedEventArgs
    {
        /// <summary>
        /// Node wich created request
        /// </summary>
        public Node Node { get; private set; }

        /// <summary>
        /// Created request with not started state
        /// </summary>
        public IAsyncRequest Request { get; private set; }

        public RequestCreatedEventArgs(Node node, IAsyncRequest request)
        {
            Node = node;
            Request = request;
        }
    }
}
