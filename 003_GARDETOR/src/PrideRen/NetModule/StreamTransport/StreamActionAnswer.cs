/*
 * A holder for a single TActionStreamCommand, kept in streamAction.
 */
namespace PrideRen.NetModule.StreamTransport
{
    public class StreamActionAnswer
    {
        public TActionStreamCommand streamAction;
    }
}
