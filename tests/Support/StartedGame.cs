using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using PrideRen.NetModule.StreamLuasrv;
using StandInServers;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the player runs it against the stand-in servers (in-process, free loopback ports):
/// GameManager, then the sign-in session that GameManager starts for an authUrl setting, run until
/// the content and the user's data are loaded and the lobby, which the start then shows, has opened
/// one of each chest the user holds.
/// </summary>
public sealed class StartedGame : IDisposable
{
    public readonly ServerState State = ServerState.Load(Path.Combine(AppContext.BaseDirectory, "server-data.json"));
    public readonly GameServer Game;
    public readonly AuthServer Auth;
    public readonly GameSession Session;

    public StartedGame()
    {
        Engine.Reset();
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "StartedGame", Guid.NewGuid().ToString("N"));
        Game = new GameServer(State, 0);
        Game.Start();
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Auth = new AuthServer(State, ((IPEndPoint)probe.LocalEndpoint).Port);
        probe.Stop();
        Auth.Start();

        bool loaded = false;
        var token = PrideRen.EventModel.GlobalEvents.GetEvent<UserInfoLoadedEvent>().Subscribe(() => loaded = true, true);
        new GameObject("GameManager").AddComponent<GameManager>();
        Session = new GameSession(Auth.Url, "en", "pc", "1280x720");
        Session.Start();
        RunUntil(() => loaded && ContentMap.Instance != null);
        token.Dispose();
        var chests = UserItemsStorage.Get.GetObjects().Where(item => item.Item != null && item.Item.IsChest).Select(item => item.Item.id).Distinct()
            .ToDictionary(id => id, id => UserItemsController.Get.GetUserItemCount(id));
        RunUntil(() => chests.All(chest => UserItemsController.Get.GetUserItemCount(chest.Key) < chest.Value));
    }

    /// <summary>
    /// Runs frames until the condition holds; fails after 15 seconds.
    /// </summary>
    public static void RunUntil(Func<bool> done)
    {
        DateTime deadline = DateTime.UtcNow.AddSeconds(15);
        while (!done())
        {
            Assert.True(DateTime.UtcNow < deadline, "timed out");
            Engine.Step(0.02f);
        }
    }

    public void Dispose()
    {
        Session.Stop();
        StreamLuasrv.Get.Disconnect();
        Auth.Dispose();
        Game.Dispose();
        // Dispatcher.Current outlives the engine: what the closed link failed runs here, not in the next test.
        PrideRen.Threading.Dispatcher.Current.Update();
        Engine.Reset();
    }
}
