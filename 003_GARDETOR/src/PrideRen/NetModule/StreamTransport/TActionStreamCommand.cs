using System.Collections.Generic;
using PrideRen.NetModule.StreamSocket;

namespace PrideRen.NetModule.StreamTransport
{
    /// <summary>
    /// Calls a method on a synchronised object, with one number or a list of numbers as arguments.
    /// </summary>
    public class TActionStreamCommand : StreamCommand
    {
        public byte methodName;
        public int objectId;
        public int ownerId;
        public int target;
        public double simpleData;
        public List<double> data;

        public TActionStreamCommand() : base("tAction")
        {
        }
    }
}
