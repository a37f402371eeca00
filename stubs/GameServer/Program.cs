// Stand-in for the game's server, not the real one: serves the game's scripts on 127.0.0.1.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// Usage: GameServer PORT [VERSION_CODE]. Runs until stopped (Ctrl+C). A VERSION_CODE above the
        /// game's own (20) makes its control reply ask for an update.
        /// </summary>
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            Server server = new Server();
            server.Log = Console.WriteLine;
            if (args.Length > 1)
                server.Events.Switches["VERSION_CODE"] = int.Parse(args[1]);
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
    }
}
