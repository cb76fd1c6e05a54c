using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

// The engine is one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // The game from its start, as the start program runs it: the first scene from the Player's scene table, a stand-in
    // server on a free port answering from a copy of the shipped replies that the test may change, a fresh data folder.
    public sealed class GameRun : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "slots-test-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter ServerLog = new StringWriter();
        public readonly GamePlayer Player = new GamePlayer();
        public string Replies { get { return Path.Combine(Folder, "replies"); } }
        public string Data { get { return Path.Combine(Folder, "data"); } }

        public GameRun(Action<GameRun> prepare = null)
        {
            Directory.CreateDirectory(Replies);
            foreach (string f in Directory.GetFiles(Path.Combine(GamePlayer.Root, "stubs", "GameServer", "replies")))
                File.Copy(f, Path.Combine(Replies, Path.GetFileName(f)));
            if (prepare != null) prepare(this);
            Start();
        }

        public void Start() { Player.Start(Data, 0, Replies, ServerLog); }

        // A second start on the same data folder, as the player starts the game again.
        public void Restart()
        {
            Player.Stop();
            Start();
        }

        public void Reply(string action, string xml) { File.WriteAllText(Path.Combine(Replies, action + ".xml"), xml); }

        public string Edit(string action, string from, string to)
        {
            string path = Path.Combine(Replies, action + ".xml");
            string text = File.ReadAllText(path);
            Assert.Contains(from, text);
            File.WriteAllText(path, text.Replace(from, to));
            return text;
        }

        // Runs the commands and returns what the last one printed.
        public string Do(params string[] lines)
        {
            string output = "";
            foreach (string line in lines) output = Player.Command(line);
            return output;
        }

        public string Screen() { return Player.Command("screen"); }

        public static ControlManager Control { get { return ViewBase.m_ControlMgr; } }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().LastOrDefault(g => g.activeInHierarchy && (g.name == name || Engine.PathOf(g) == name));
        }

        public void Dispose()
        {
            Player.Stop();
            Engine.Reset(Data, Path.Combine(GamePlayer.Root, "Assets"));
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
