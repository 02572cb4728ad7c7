namespace PrideRen.Net
{
    /// <summary>
    /// The game's server services; the main one is the game server.
    /// </summary>
    public class ServiceManager
    {
        public static readonly ServiceManager MainService = new ServiceManager();

        /// <summary>
        /// Now on the server's clock, in Unix seconds.
        /// </summary>
        public double GetServerTime()
        {
            return global::Utils.TimestampServer();
        }
    }
}
