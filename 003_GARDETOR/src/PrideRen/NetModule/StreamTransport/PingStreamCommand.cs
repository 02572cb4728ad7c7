/*
 * A StreamCommand named ping, with no fields beyond cmd and seq.
 */
using PrideRen.NetModule.StreamSocket;

namespace PrideRen.NetModule.StreamTransport
{
    public class PingStreamCommand : StreamCommand
    {
        public PingStreamCommand() : base("ping")
        {
        }
    }
}
