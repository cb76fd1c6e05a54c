// The scene table: each scene that the game loads by name, and the file under Player/Scenes that holds its objects
// (the format of the prefab files: see the README). The first is the one Unity starts with.
using System.Collections.Generic;

namespace Player
{
    public static class SceneTable
    {
        public static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>
        {
            { "Start", "Start.txt" },
            { "UserLogin", "UserLogin.txt" },
            { "Scence", "Scence.txt" },
            { "test", "test.txt" },
            { "Game", "Game.txt" },
            { "MiniGame", "MiniGame.txt" },
            { "Redouble", "Redouble.txt" },
            { "SameDouble", "SameDouble.txt" },
            { "PicksMutli", "PicksMutli.txt" },
            { "PicksDouble", "PicksDouble.txt" },
            { "Quit", "Quit.txt" },
        };
    }
}
