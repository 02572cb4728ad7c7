using PrideRen.NetModule.StreamSocket;

namespace PrideRen.NetModule.StreamTransport
{
    /// <summary>
    /// Opens a session on the battle transport.
    /// </summary>
    public class EnterStreamCommand : StreamCommand
    {
        public string platform;
        public string env;
        public string cid;
        public string ccid;
        public string key;
        public string lang;

        public EnterStreamCommand() : base("enter")
        {
        }
    }
}
