// Stand-in servers for this machine: the sign-in service and the game server on loopback ports.
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace StandInServers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int authPort = 8080;
            int gamePort = 8081;
            string data = Path.Combine(AppContext.BaseDirectory, "server-data.json");
            bool maintenance = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--maintenance")
                {
                    maintenance = true;
                }
                else if (i + 1 < args.Length && args[i] == "--auth-port")
                {
                    authPort = int.Parse(args[++i], CultureInfo.InvariantCulture);
                }
                else if (i + 1 < args.Length && args[i] == "--game-port")
                {
                    gamePort = int.Parse(args[++i], CultureInfo.InvariantCulture);
                }
                else if (i + 1 < args.Length && args[i] == "--data")
                {
                    data = args[++i];
                }
            }

            ServerState state = ServerState.Load(data);
            state.Maintenance = maintenance;
            var game = new GameServer(state, gamePort);
            var auth = new AuthServer(state, authPort);
            game.Start();
            auth.Start();
            Console.WriteLine("sign-in service: " + auth.Url + ", game server: " + game.Address);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
