namespace PrideRen.NetModule.StreamTransport
{
    /// <summary>
    /// A bare reply: whether the request with this sequence number went through.
    /// </summary>
    public class StubCommand
    {
        public bool status;
        public int seq;
    }
}
