// Stand-in for the game's server, not the real one: serves the game's scripts on 127.0.0.1.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// Usage: GameServer PORT [VERSION_CODE] [NAME=VALUE ...] [FILE ...]. Runs until stopped (Ctrl+C).
        /// The control reply's switches keep today's values but for those named: NAME=VALUE sets one (the
        /// value read as JSON, else as text), FILE is a JSON object of them, and a lone number is the
        /// VERSION_CODE. One above the game's own (20) makes its control reply ask for an update.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            Server server = new Server();
            server.Log = Console.WriteLine;
            foreach (string arg in args.Skip(1))
            {
                int eq = arg.IndexOf('=');
                if (int.TryParse(arg, out int version))
                    server.Events.Switches["VERSION_CODE"] = version;
                else if (eq > 0)
                    server.Events.Switches[arg.Substring(0, eq)] = json(arg.Substring(eq + 1)) ?? (object)arg.Substring(eq + 1);
                else
                    foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(arg)).RootElement.EnumerateObject())
                        server.Events.Switches[p.Name] = p.Value.Clone();
            }
            // GAMESERVER_NOW (a date and time) sets the stand-in's clock, e.g. inside an event's dates.
            string now = Environment.GetEnvironmentVariable("GAMESERVER_NOW");
            if (!string.IsNullOrEmpty(now))
                server.ClockOffset = DateTime.Parse(now) - DateTime.Now;
            port = server.Start(port);
            Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (use http_proxy=http://127.0.0.1:" + port + ")");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }

        static JsonElement? json(string _text)
        {
            try { return JsonDocument.Parse(_text).RootElement.Clone(); }
            catch (JsonException) { return null; }
        }
    }
}
