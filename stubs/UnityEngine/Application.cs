// Stands in for Unity (UnityEngine): Application (an Android device, data paths in the folder the start program
// gives), Time on the engine's simulated clock, Screen, Input (no touch screen here), Debug (standard error),
// PlayerPrefs (a file in persistentDataPath), Handheld, and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { return Path.Combine(Engine.DataFolder, "persistent"); } }
        public static string streamingAssetsPath { get { return Path.Combine(Engine.AssetsFolder, "StreamingAssets"); } }
        public static int targetFrameRate { get; set; }
        public static string loadedLevelName { get { return Engine.LoadedLevelName; } }

        // Loads at the end of this frame.
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLevelAsync(name); }

        // There is no browser here: the address is logged.
        public static void OpenURL(string url) { Engine.Log("[OpenURL] " + url); }
        public static void Quit() { Engine.QuitRequested = true; Engine.Log("[Quit]"); }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return Engine.Now; } }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum KeyCode { None = 0, Escape = 27, Home = 278, Menu = 319 }

    // No keys and no touches reach the game here; taps come from the start program's commands.
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(Convert.ToString(message)); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    // Kept in persistentDataPath/PlayerPrefs.txt, a "key<TAB>value" line each.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            s_Values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) s_Values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
            }
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string v;
            return s_Values.TryGetValue(key, out v) ? v : defaultValue;
        }
        public static void SetString(string key, string value) { s_Values[key] = value ?? ""; Save(); }
        public static void DeleteKey(string key) { s_Values.Remove(key); Save(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, s_Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", "\\n")));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    // On NGUI's components, as in NGUI itself; the engine stand-in reads it to tell them from the game's scripts.
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class ScriptableObject : Object { }
}
