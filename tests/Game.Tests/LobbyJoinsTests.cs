using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The lobby's parts that the scene's buttons and tweens start (Player/Scenes/Scence.txt).
    public class LobbyJoinsTests
    {
        /// <summary>
        /// Reads a private field by reflection. If the field is renamed, GetField returns null and
        /// the call throws; if its type changes from bool, the cast throws.
        /// </summary>
        static bool Flag(string name)
        {
            LvExpShow_pre lv = GameRun.Find("Camera/LvExpShow").GetComponent<LvExpShow_pre>();
            return (bool)typeof(LvExpShow_pre).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lv);
        }

        // A tap on the level asks getPlayerWins; the history button grows the race history open with a row a
        // t_history win, and a second tap shrinks it shut, its tween's end (OnHistoryEnd) clearing LvExpShow's flag.
        [Fact]
        public void TheHistoryButtonShowsTheRaceHistoryOfTheReply()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 16", "tap LvExpShow", "wait 1");
                // After the tap on the level the history is still closed; only HistoryBtn opens
                // it.
                Assert.Null(GameRun.Find("Camera/LvExpShow/History"));

                string screen = run.Do("tap HistoryBtn", "wait 1", "screen");

                Assert.Contains("label  Camera/LvExpShow/History/ListRoot/HistoryBox_0/MissionName: IcePrincess", screen);
                Assert.Contains("label  Camera/LvExpShow/History/ListRoot/HistoryBox_0/RankNum: Rank: 2", screen);
                Assert.Contains("label  Camera/LvExpShow/History/ListRoot/HistoryBox_1/RewardNum: Reward: 120K", screen);
                Assert.DoesNotContain("NoWinTip", screen);
                Assert.True(Flag("m_IfShowHistory"));

                // The second tap starts the shrink. The flag is cleared at the tween's end, so the
                // wait is needed before checking it.
                run.Do("tap HistoryBtn", "wait 1");

                Assert.Null(GameRun.Find("Camera/LvExpShow/History"));
                Assert.False(Flag("m_IfShowHistory"));
            }
        }
    }
}
