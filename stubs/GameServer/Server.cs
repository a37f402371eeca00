// Stand-in for the game's server, not the real one: a minimal HTTP/1.1 server on 127.0.0.1 that
// answers the game's scripts from its own state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// Thrown by a handler to answer with an HTTP error status, which the game's client takes as a
    /// failed request.
    /// </summary>
    public class RequestError : Exception
    {
        public int Status;
        public RequestError(int _status, string _message) : base(_message) { Status = _status; }
    }

    /// <summary>
    /// One request's fields (query string and form body, in the order sent).
    /// </summary>
    public class Request
    {
        public string Script;
        // Scheme, host and folder of the script, e.g. "http://host/2.0/prd/".
        public string BaseUrl;
        public List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

        public string Get(string _name, string _default = null)
        {
            foreach (var f in Fields)
                if (f.Key == _name) return f.Value;
            return _default;
        }

        public string Need(string _name)
        {
            string v = Get(_name);
            if (string.IsNullOrEmpty(v)) throw new RequestError(400, "missing " + _name);
            return v;
        }

        public int Int(string _name)
        {
            int v;
            if (!int.TryParse(Need(_name), out v)) throw new RequestError(400, "bad " + _name);
            return v;
        }
    }

    /// <summary>
    /// Listens on 127.0.0.1. Requests may come straight or through a proxy setting
    /// (absolute URI in the request line); either way the script is the last part of the path.
    /// </summary>
    public class Server
    {
        // The key the game's build signs its requests with (ProjectDataManager.KEY); null: no check.
        public string HashKey = "runner-sign-key";
        // Shifts the server's clock (tests move it to a chosen moment).
        public TimeSpan ClockOffset = TimeSpan.Zero;
        public DateTime Now { get { return DateTime.Now + ClockOffset; } }
        // Told each request's script, opcode and status (the program prints them).
        public Action<string> Log;

        public readonly object Lock = new object();
        public readonly Accounts Accounts;
        public readonly RankBoard Rank;
        public readonly RankBoard FunnyRank;
        public readonly Events Events;

        TcpListener listener;

        public Server()
        {
            Accounts = new Accounts(this);
            Rank = new RankBoard(this, false);
            FunnyRank = new RankBoard(this, true);
            Events = new Events(this);
        }

        /// <summary>
        /// Starts listening; port 0 takes a free port. Returns the bound port.
        /// </summary>
        public int Start(int _port)
        {
            listener = new TcpListener(IPAddress.Loopback, _port);
            listener.Start();
            Task.Run(acceptLoop);
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            if (listener != null) listener.Stop();
            listener = null;
        }

        async Task acceptLoop()
        {
            TcpListener l = listener;
            while (true)
            {
                TcpClient client;
                try { client = await l.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => serve(client));
            }
        }

        void serve(TcpClient _client)
        {
            using (_client)
            using (NetworkStream stream = _client.GetStream())
            {
                int status = 200;
                string body;
                Request req = null;
                try
                {
                    req = read(stream);
                    lock (Lock)
                        body = Answer(req);
                }
                catch (RequestError e) { status = e.Status; body = e.Message; }
                catch (Exception e) { status = 500; body = e.Message; }
                if (Log != null && req != null)
                    Log(req.Script + " opc=" + req.Get("opc", "-") + " -> " + status + " " + (body.Length > 120 ? body.Substring(0, 120) + "..." : body));
                byte[] content = Encoding.UTF8.GetBytes(body);
                string head = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : "Error") + "\r\n" +
                    "Content-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
                try
                {
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(content);
                }
                catch (IOException) { }
            }
        }

        static Request read(Stream _stream)
        {
            // Header bytes up to the blank line, then Content-Length bytes of body.
            MemoryStream headBuf = new MemoryStream();
            int b;
            while (!headBuf.ToArray().AsSpan().EndsWith("\r\n\r\n"u8) && (b = _stream.ReadByte()) != -1)
                headBuf.WriteByte((byte)b);
            string[] lines = Encoding.ASCII.GetString(headBuf.ToArray()).Split("\r\n");
            string[] first = lines[0].Split(' ');
            if (first.Length < 2) throw new RequestError(400, "bad request line");
            string contentType = "", host = "127.0.0.1";
            int length = 0;
            foreach (string line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (colon < 0) continue;
                string name = line.Substring(0, colon).Trim().ToLowerInvariant(), value = line.Substring(colon + 1).Trim();
                if (name == "content-length") length = int.Parse(value);
                if (name == "content-type") contentType = value;
                if (name == "host") host = value;
            }
            byte[] bodyBytes = new byte[length];
            int got = 0;
            while (got < length)
            {
                int n = _stream.Read(bodyBytes, got, length - got);
                if (n <= 0) break;
                got += n;
            }

            // "GET http://host/2.0/prd/x.php?a=1 HTTP/1.1" through a proxy, "GET /2.0/prd/x.php?a=1" straight.
            string target = first[1];
            Uri uri = target.StartsWith("/") ? new Uri("http://" + host + target) : new Uri(target);
            Request req = new Request();
            req.Script = uri.Segments.Last();
            req.BaseUrl = uri.GetLeftPart(UriPartial.Path);
            req.BaseUrl = req.BaseUrl.Substring(0, req.BaseUrl.Length - req.Script.Length);
            int q = target.IndexOf('?');
            if (q >= 0) parseUrlEncoded(target.Substring(q + 1), req.Fields);
            string body = Encoding.UTF8.GetString(bodyBytes);
            if (contentType.StartsWith("multipart/form-data"))
                parseMultipart(body, contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"'), req.Fields);
            else if (body.Length > 0)
                parseUrlEncoded(body, req.Fields);
            return req;
        }

        static void parseUrlEncoded(string _text, List<KeyValuePair<string, string>> _into)
        {
            foreach (string pair in _text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq), v = eq < 0 ? "" : pair.Substring(eq + 1);
                _into.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(k), WebUtility.UrlDecode(v)));
            }
        }

        static void parseMultipart(string _body, string _boundary, List<KeyValuePair<string, string>> _into)
        {
            foreach (string part in _body.Split("--" + _boundary))
            {
                int split = part.IndexOf("\r\n\r\n");
                int nameAt = part.IndexOf("name=");
                if (split < 0 || nameAt < 0 || nameAt > split) continue;
                // name="x" or name=x
                string name = part.Substring(nameAt + 5).Split(';', '\r')[0].Trim('"');
                string value = part.Substring(split + 4);
                if (value.EndsWith("\r\n")) value = value.Substring(0, value.Length - 2);
                _into.Add(new KeyValuePair<string, string>(name, value));
            }
        }

        /// <summary>
        /// The reply text for one request: checks the signature, then hands it to its script.
        /// </summary>
        public string Answer(Request _req)
        {
            checkSign(_req);
            switch (_req.Script)
            {
                case "account_system.php": return Accounts.AnswerAccount(_req);
                case "mail_system.php": return Accounts.AnswerMail(_req);
                case "giftcode_system.php": return Accounts.AnswerGiftCode(_req);
                case "rank_system2.1.php": return Rank.Answer(_req);
                case "funnyrank_system.php": return FunnyRank.Answer(_req);
                case "pk_system.php": return Events.AnswerPK(_req);
                case "activity_center.php": return Events.AnswerActivityCenter(_req);
                case "entitycollect_system.php": return Events.AnswerEntity(_req);
                case "activity_config.php": return Events.AnswerActivityConfig(_req);
                case "server_control.php": return Events.AnswerControl(_req);
                case "server_time.php": return Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
            }
            throw new RequestError(404, "no script " + _req.Script);
        }

        /// <summary>
        /// sign = md5(every other field's value, in the order sent, then the key).
        /// </summary>
        void checkSign(Request _req)
        {
            if (HashKey == null) return;
            string expect = Md5(string.Concat(_req.Fields.Where(f => f.Key != "sign").Select(f => f.Value)) + HashKey);
            if (_req.Get("sign") != expect) throw new RequestError(403, "bad sign");
        }

        public static string Md5(string _text)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(_text))).ToLowerInvariant();
        }

        public static string Time(DateTime _t)
        {
            return _t.ToString("yyyy-MM-dd HH:mm:ss");
        }

        static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        /// <summary>
        /// The game's reply shape: "&lt;code&gt;|&lt;json&gt;", code 1 for success.
        /// </summary>
        public static string Reply(object _json)
        {
            return "1|" + JsonSerializer.Serialize(_json, jsonOptions);
        }
    }

    /// <summary>
    /// JSON objects are built as dictionaries of plain values, lists and other dictionaries.
    /// </summary>
    public class Json : Dictionary<string, object>
    {
        public Json() { }
        public Json(IDictionary<string, object> _copy) : base(_copy) { }
    }
}
