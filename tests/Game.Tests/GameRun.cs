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
        /// <summary>
        /// A fresh folder for each run, so no two runs share replies or saved data.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "slots-test-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter ServerLog = new StringWriter();
        public readonly GamePlayer Player = new GamePlayer();
        public string Replies { get { return Path.Combine(Folder, "replies"); } }
        public string Data { get { return Path.Combine(Folder, "data"); } }

        /// <summary>
        /// prepare runs after the shipped replies are copied and before Start, so its edits answer
        /// the very first requests.
        /// </summary>
        public GameRun(Action<GameRun> prepare = null)
        {
            Directory.CreateDirectory(Replies);
            foreach (string f in Directory.GetFiles(ShippedReplies))
                File.Copy(f, Path.Combine(Replies, Path.GetFileName(f)));
            if (prepare != null) prepare(this);
            Start();
        }

        public void Start() { Player.Start(Data, 0, Replies, ServerLog); }

        static string ShippedReplies { get { return Path.Combine(GamePlayer.Root, "stubs", "GameServer", "replies"); } }

        // A shipped reply file, or one of the shipped examples (replies/examples/<name>.xml).
        public static string Shipped(string file) { return File.ReadAllText(Path.Combine(ShippedReplies, file)); }
        public static string Example(string name) { return Shipped(Path.Combine("examples", name + ".xml")); }

        // A player past the tutorial (the login's guide switch), so the lobby shows its daily popups.
        public static void PastTheTutorial(GameRun run) { run.Edit("loading2", "theme=\"0\"", "theme=\"0\" guide=\"1\""); }

        // The blank images the replies name, served beside the test's replies folder.
        public static void WithImages(GameRun run)
        {
            string img = Path.Combine(run.Folder, "img");
            Directory.CreateDirectory(img);
            foreach (string f in Directory.GetFiles(Path.Combine(GamePlayer.Root, "stubs", "GameServer", "img")))
                File.Copy(f, Path.Combine(img, Path.GetFileName(f)));
        }

        // A second start on the same data folder, as the player starts the game again.
        public void Restart()
        {
            // The data folder is kept, so the second start finds what the first one saved.
            Player.Stop();
            Start();
        }

        /// <summary>
        /// The whole file is replaced, and later requests for that action get the new reply.
        /// </summary>
        public void Reply(string action, string xml) { File.WriteAllText(Path.Combine(Replies, action + ".xml"), xml); }

        /// <summary>
        /// from must be present, so a shipped reply that has changed fails the test rather than
        /// leaving it unedited. The text before the edit is returned.
        /// </summary>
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
            // The output of every command but the last is dropped.
            foreach (string line in lines) output = Player.Command(line);
            return output;
        }

        public string Screen() { return Player.Command("screen"); }

        public static ControlManager Control { get { return ViewBase.m_ControlMgr; } }

        public static GameObject Find(string name)
        {
            // The last matching object wins. An inactive object never matches, so null means
            // hidden or gone.
            return Engine.SceneObjects().LastOrDefault(g => g.activeInHierarchy && (g.name == name || Engine.PathOf(g) == name));
        }

        public void Dispose()
        {
            // The player is stopped and the engine reset, so the next test starts from scratch.
            Player.Stop();
            Engine.Reset(Data, Path.Combine(GamePlayer.Root, "Assets"));
            // A folder that cannot be deleted is left behind without failing the test.
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
