using System;
using System.Collections.Generic;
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

    /// <summary>
    /// Another player's funny-rank score, sent straight to the server.
    /// </summary>
    protected void rivalScore(string _name, int _score)
    {
        lock (Server.Lock)
        {
            LitJson.JsonData reg = LitJson.JsonMapper.ToObject(answer("account_system.php", "opc", "101", "name", _name, "icon", "1").Split('|')[1]);
            answer("funnyrank_system.php", "opc", "601", "uid", reg["u_id"].ToString(), "key", reg["key"].ToString(),
                "score", _score.ToString(), "role", "1", "lv", "1", "equip", "1");
        }
    }

    protected string answer(string _script, params string[] _fields)
    {
        GameServer.Request req = new GameServer.Request { Script = _script };
        string values = string.Empty;
        for (int i = 0; i < _fields.Length; i += 2)
        {
            req.Fields.Add(new KeyValuePair<string, string>(_fields[i], _fields[i + 1]));
            values += _fields[i + 1];
        }
        req.Fields.Add(new KeyValuePair<string, string>("sign", ServerCommon.Md5Sum(values + Server.HashKey)));
        return Server.Answer(req);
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
