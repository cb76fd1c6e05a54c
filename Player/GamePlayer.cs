// The start program's part of the engine: it builds the first scene from the scene table, runs the frame loop, and
// takes the player's commands (tap, wait, screen, quit), as Unity, the touch screen and the renderer would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

namespace Player
{
    public class GamePlayer
    {
        public const string FirstScene = "Start";
        GameServer.Server m_Server;

        public string ServerAddress { get; private set; }

        // The checkout: the folder holding Assets/ and Player/.
        public static string Root
        {
            get
            {
                // Walks up from the build output folder and stops at the nearest ancestor that
                // holds both Assets and Player/Scenes.
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets")) && Directory.Exists(Path.Combine(d.FullName, "Player", "Scenes")))
                        return d.FullName;
                // Reaching the top of the drive without a match throws instead of returning null,
                // so no caller ever builds paths on a missing root.
                throw new DirectoryNotFoundException("no checkout above " + AppContext.BaseDirectory);
            }
        }

        // Starts the stand-in server where none answers on the port, then the engine on the data folder, then the first scene.
        public void Start(string dataFolder, int port, string repliesFolder, TextWriter serverLog)
        {
            // Port 0 always starts the built-in server. A nonzero port is reused only when
            // something already accepts a TCP connection there.
            if (port == 0 || !Answers(port))
            {
                m_Server = new GameServer.Server();
                m_Server.Log = serverLog;
                m_Server.Start(port, repliesFolder);
                // The address below uses the port the server reports after Start, not the one that
                // was asked for.
                port = m_Server.Port;
            }
            ServerAddress = "127.0.0.1:" + port;
            Engine.Reset(dataFolder, Path.Combine(Root, "Assets"));
            foreach (KeyValuePair<string, string> scene in SceneTable.Scenes)
            {
                string text = File.ReadAllText(Path.Combine(Root, "Player", "Scenes", scene.Value)).Replace("{server}", ServerAddress);
                string name = scene.Key;
                // The lambda captures this pass's text and scene. C# gives each foreach pass its
                // own variable, so every entry builds its own file.
                Engine.Scenes[name] = () => Engine.BuildText(text, scene.Value);
            }
            Engine.LoadScene(FirstScene);
        }

        public void Stop()
        {
            // Stops only a server this object started. One found by Answers is left running. The
            // field is cleared, so a second Stop does nothing.
            if (m_Server != null) m_Server.Stop();
            m_Server = null;
        }

        static bool Answers(int port)
        {
            // Any SocketException counts as "nothing answers". Other exceptions still propagate.
            try { using (TcpClient c = new TcpClient()) { c.Connect("127.0.0.1", port); return true; } }
            catch (SocketException) { return false; }
        }

        // One command line; returns what it prints.
        public string Command(string line)
        {
            // At most three words, and the third keeps the rest of the line. Empty entries are
            // dropped, so repeated spaces make no empty words.
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            // A blank line prints nothing.
            if (words.Length == 0) return "";
            switch (words[0])
            {
                case "wait":
                    float seconds;
                    // Invariant culture, so "0.5" parses the same on every machine. AllowThousands
                    // also accepts "1,000".
                    if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                        return "wait needs a number of seconds (wait SECONDS)\n";
                    Engine.Run(seconds);
                    return "";
                case "tap":
                    if (words.Length < 2) return "tap needs a name (tap NAME)\n";
                    return Tap(words[1], words.Length > 2 ? words[2] : null);
                case "screen":
                    return Screen();
                case "quit":
                    // Only raises the engine's flag. Nothing stops here, and the command prints
                    // nothing.
                    Engine.QuitRequested = true;
                    return "";
            }
            // Command words are matched case-sensitively.
            return "unknown command: " + words[0] + " (tap NAME, wait SECONDS, screen, quit)\n";
        }

        static IEnumerable<GameObject> Active()
        {
            // Objects that are inactive themselves or under an inactive parent can never be tapped
            // or listed.
            return Engine.SceneObjects().Where(g => g.activeInHierarchy);
        }

        // The object of that name or path gets what NGUI's UICamera gives a tap; where no object has the name, it is a
        // handler that an active script holds, called as its button's UIButtonMessage would call it (with the button,
        // named by the optional second word).
        string Tap(string name, string button)
        {
            // A full path match beats a bare name. Among several matches, the last active one
            // wins.
            GameObject target = Active().LastOrDefault(g => Engine.PathOf(g) == name) ?? Active().LastOrDefault(g => g.name == name);
            if (target != null)
            {
                Collider c = target.GetComponent<Collider>();
                // Only a disabled collider blocks the tap here. An object with no collider still
                // gets the messages.
                if (c != null && !c.enabled) return "tap " + name + ": its collider is off, the tap does nothing\n";
                GameObject front = InFront(target);
                if (front != null)
                {
                    // Press down, press up, then click, in that order. DontRequireReceiver lets
                    // objects without these handlers pass silently.
                    front.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    front.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    front.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    return "tap " + name + ": " + Engine.PathOf(front) + " lies over it and takes the tap\n";
                }
                target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                return "";
            }
            // This is the fallback when no object has the name. It picks the last active object
            // whose script declares a method of that name with zero or one parameter.
            GameObject holder = Active().LastOrDefault(g => g.GetComponents<MonoBehaviour>().Any(b => Holds(b, name)));
            if (holder == null) return "tap " + name + ": no active object or handler of that name\n";
            // With no second word the holder passes itself. A named button that is not among the
            // active objects is created fresh under that name.
            GameObject pressed = button == null ? holder : Active().LastOrDefault(g => g.name == button) ?? new GameObject(button);
            holder.SendMessage(name, pressed, SendMessageOptions.DontRequireReceiver);
            return "";
        }

        // As NGUI's UICamera gives a tap to the nearest collider under the touch: an active collider in front of the
        // target (a smaller world z) whose box covers the target's place takes the tap (a popup's lock over its buttons).
        static GameObject InFront(GameObject target)
        {
            // Uses world positions only, so the collider's center offset and any rotation are
            // ignored.
            Vector3 p = target.transform.position;
            GameObject found = null;
            float z = p.z;
            foreach (GameObject g in Active())
            {
                BoxCollider b = g.GetComponent<BoxCollider>();
                if (b == null || !b.enabled || g == target) continue;
                Vector3 c = g.transform.position, s = b.size;
                // Size times every localScale up the chain. For example, size (100,40) with own
                // scale 1 under a parent of scale 2 covers 200x80, reaching 100 left and right of
                // the center and 40 up and down.
                for (Transform t = g.transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
                // Needs a strictly smaller z, and edges count as covered. Of several covering
                // colliders, the one with the smallest z wins.
                if (c.z < z && Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2) { found = g; z = c.z; }
            }
            return found;
        }

        static bool Holds(MonoBehaviour b, string method)
        {
            // Checks declared methods class by class, stopping before MonoBehaviour. Private
            // methods of base classes count; Unity's own do not.
            for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                if (t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
                    .Any(m => m.Name == method && m.GetParameters().Length <= 1)) return true;
            return false;
        }

        // What the renderer would show: the active labels' texts and sprites' names, by object path.
        public static string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in Active())
            {
                foreach (UILabel label in go.GetComponents<UILabel>())
                    if (label.enabled && !string.IsNullOrEmpty(label.text)) sb.Append("label  ").Append(Engine.PathOf(go)).Append(": ").Append(label.text.Replace("\n", "\\n")).Append('\n');
                foreach (UISprite sprite in go.GetComponents<UISprite>())
                    if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append("sprite ").Append(Engine.PathOf(go)).Append(": ").Append(sprite.spriteName).Append('\n');
            }
            return sb.ToString();
        }
    }
}
