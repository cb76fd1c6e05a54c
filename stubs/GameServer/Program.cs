// Stands in for the game's server: the console start, "dotnet run --project stubs/GameServer -- [port] [repliesDir]".
using System;
using System.Threading;

namespace GameServer
{
    /// <summary>
    /// Runs the server on the port given first, else the default, until Ctrl+C stops it.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = Server.DefaultPort;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer [port] [repliesDir]");
                return 2;
            }
            var server = new Server();
            server.Start(port, args.Length > 1 ? args[1] : null);
            Console.WriteLine("Game server stand-in on http://" + server.Address + "/, replies from " + server.RepliesDir + ", packs from " + server.PacksDir);

            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
