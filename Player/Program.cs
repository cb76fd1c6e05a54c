// The start: dotnet run --project Player [-- --data FOLDER] [--port N] [--replies FOLDER]
// Reads the player's commands from standard input, one a line: tap NAME [BUTTON], wait SECONDS, screen, quit.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = null, replies = null;
            int port = GameServer.Server.DefaultPort;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--data") data = args[i + 1];
                else if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--replies") replies = args[i + 1];
                else { Console.Error.WriteLine("usage: Player [--data FOLDER] [--port N] [--replies FOLDER]"); return 2; }
            }
            data = data ?? Path.Combine(Path.GetTempPath(), "slots-" + Guid.NewGuid().ToString("N"));
            GamePlayer player = new GamePlayer();
            player.Start(data, port, replies, Console.Out);
            Console.WriteLine("started: data in " + data + ", game server " + player.ServerAddress);
            string line;
            while (!UnityEngine.Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                Console.Write(player.Command(line));
                Console.Out.Flush();
            }
            player.Stop();
            return 0;
        }
    }
}
