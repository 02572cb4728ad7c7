using PrideRen.NetModule.StreamSocket;

namespace PrideRen.NetModule.StreamLuasrv
{
    /// <summary>
    /// Opens a session on the game server with the values sign-in returned.
    /// </summary>
    public class EnterStreamCommand : StreamCommand
    {
        public string platform;
        public string env;
        public string cid;
        public string key;
        public string lang;

        public EnterStreamCommand() : base("enter")
        {
        }
    }
}
