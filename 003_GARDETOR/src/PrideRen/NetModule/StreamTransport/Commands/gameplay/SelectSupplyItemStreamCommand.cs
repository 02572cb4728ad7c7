/*
 * A StreamCommand named selectSupplyItem that carries one extra field, itemTplId.
 */
using PrideRen.NetModule.StreamSocket;

namespace PrideRen.NetModule.StreamTransport.Commands.gameplay
{
    public class SelectSupplyItemStreamCommand : StreamCommand
    {
        public int itemTplId;

        public SelectSupplyItemStreamCommand() : base("selectSupplyItem")
        {
        }
    }
}
