using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game started from the player on a fresh data folder, with its own game-server stand-in.</summary>
public sealed class Game : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly GameServer server;
    readonly StringWriter output = new StringWriter();
    public Player Player { get; private set; }

    /// <summary>clock fixes the server's time at start, in the game's zone (e.g. "2024-05-15T10:00").</summary>
    public Game(string clock = null)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = GameServer.Start(port, Path.Combine(folder, "server"), clock == null ? null : GameServer.ParseClock(clock));
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
        Start();
    }

    void Start() => Player = new Player(Path.Combine(folder, "device"), output);

    /// <summary>Closes the game and starts it again on the same device and server, the clock going on from the
    /// game time that passed.</summary>
    public void Restart()
    {
        PlayerPrefs.Save();
        server.Advance((long)Engine.RealTime);
        Start();
    }

    /// <summary>Gives the player taps and returns what it printed for them; fails on any exception the game threw.</summary>
    public string Do(params string[] taps)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string tap in taps) Player.Do(tap);
        Assert.True(Engine.Errors.Count == 0, "the game threw: " + string.Join("\n", Engine.Errors));
        return output.ToString().Substring(from);
    }

    public T Get<T>() where T : Component => (T)Player.Find(typeof(T).Name);

    public LocalDataCtrl Data => Get<LocalDataCtrl>();

    public void Dispose()
    {
        PlayerPrefs.Save();
        server.Dispose();
        try { Directory.Delete(folder, true); } catch (IOException) { }
    }
}
