/*
 * The command named "ping", with no fields of its own; StreamLuasrv sends it on each tick of its
 * ping timer.
 */
using PrideRen.NetModule.StreamSocket;

namespace PrideRen.NetModule.StreamLuasrv
{
    public class PingStreamCommand : StreamCommand
    {
        public PingStreamCommand() : base("ping")
        {
        }
    }
}
