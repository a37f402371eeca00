using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Every test's web requests go through a proxy on this machine (the http_proxy setting the game
/// runs with): to a dead port, or to the server stand-in of a ServerTest.
/// </summary>
public static class TestProxy
{
    public static readonly Uri NoServer = new Uri("http://127.0.0.1:1");
    public static readonly WebProxy Proxy = new WebProxy(NoServer);

    [ModuleInitializer]
    internal static void Init()
    {
        HttpClient.DefaultProxy = Proxy;
    }
}

/// <summary>
/// A game whose requests reach a fresh server stand-in, started in-process on a free port before
/// the scene is built.
/// </summary>
public abstract class ServerTest : GameTest, IDisposable
{
    protected readonly GameServer.Server Server = startServer();

    static GameServer.Server startServer()
    {
        forgetLastRun();
        GameServer.Server server = new GameServer.Server();
        TestProxy.Proxy.Address = new Uri("http://127.0.0.1:" + server.Start(0));
        return server;
    }

    /// <summary>
    /// A restart with nothing of the last run left in memory: static events and the account.
    /// </summary>
    protected void RestartGame()
    {
        forgetLastRun();
        Restart();
    }

    protected void ServerDown()
    {
        Server.Stop();
        TestProxy.Proxy.Address = TestProxy.NoServer;
    }

    static void forgetLastRun()
    {
        typeof(UserAccount).GetField("instace", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (Type t in typeof(LocalInfoLogic).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            foreach (EventInfo e in t.GetEvents(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                t.GetField(e.Name, BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, null);
    }

    public new void Dispose()
    {
        ServerDown();
        base.Dispose();
    }
}
