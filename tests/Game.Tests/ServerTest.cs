using System;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;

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
        // xunit runs tests on pool threads, and a frame blocks its thread until the replies are in;
        // with the pool's few threads busy, a reply could come up to a second late.
        System.Threading.ThreadPool.SetMinThreads(32, 32);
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
        GameServer.Server server = new GameServer.Server();
        TestProxy.Proxy.Address = new Uri("http://127.0.0.1:" + server.Start(0));
        return server;
    }

    protected void ServerDown()
    {
        Server.Stop();
        TestProxy.Proxy.Address = TestProxy.NoServer;
    }

    public new void Dispose()
    {
        ServerDown();
        base.Dispose();
    }
}
