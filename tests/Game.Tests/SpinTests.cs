using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // Bet and spin in a machine of the Game scene.
    public class SpinTests
    {
        // From the start to a machine, past the first game's tutorial (tapped twice where its pack downloads first).
        internal static void EnterMachine(GameRun run, string mission = "Mission_0", bool download = false)
        {
            run.Do("wait 6");
            // Set before the mission is tapped, so the machine opens without the first game's
            // tutorial.
            GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
            // When the machine's pack must download first, the first tap starts the download and
            // the second enters.
            if (download) run.Do("tap " + mission, "wait 6");
            run.Do("tap " + mission, "wait 8");
        }

        internal static string Spin(GameRun run, double wait)
        {
            // Tap and release together. A press held for a second opens the auto-spin choices
            // instead.
            return run.Do("tap OnClickSpin", "tap OnClickedSpinRelease", "wait " + wait, "screen");
        }

        // The icons a reel shows once it has stopped: the window of the row's icons that Slots_RowPre.splitImgList fills
        // with the reply's icons, ending one reel's height before the row's last icon (those under a win box are hidden,
        // as the box shows them).
        internal static string Reel(int reel)
        {
            // With n rows to a reel, this skips to 2n before the end and takes n. For example,
            // with n = 3 and 12 icons it returns icons 6 to 8, one reel's height before the last
            // icon.
            Slots_RowPre row = GameRun.Find("rowImg_" + reel).GetComponent<Slots_RowPre>();
            // Read by reflection, so renaming the private field m_ImgObj breaks this only at run
            // time.
            List<UISprite> icons = (List<UISprite>)typeof(Slots_RowPre).GetField("m_ImgObj", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row);
            int n = GameRun.Control.m_DBMgr.m_slotsDB.V_IconEachRow[reel];
            return string.Join(",", icons.Skip(icons.Count - 2 * n).Take(n).Select(s => s.spriteName));
        }

        static int Count(string text, string pattern) { return Regex.Matches(text, pattern).Count; }

        [Fact]
        public void ASpinTakesTheStakeStopsOnTheReplysIconsShowsItsLinesAndCountsTheWinIntoTheCoins()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", "<root><result icons=\"3,5,3,3,5,5,3,5,1,5,3,2,4,6,7\" win=\"1500\" line=\"1,5,3,1000|2,3,3,500\" special=\"\" plg=\"39000\" exp=\"300\" cutexp=\"300\"/></root>")))
            {
                EnterMachine(run);
                // One add steps the bet from 100 to 500. TotalBet is 500 × 25 lines = 12,500.
                string screen = run.Do("tap OnClickAdd", "screen");
                Assert.Contains("label  Camera/Console/Bet: 500\n", screen);
                Assert.Contains("label  Camera/Console/TotalBet: 12,500\n", screen);

                screen = Spin(run, 1.5);
                // 50,000 - 12,500 = 37,500. The stake is taken while the reels still spin, before
                // the reply's plg is applied.
                Assert.Contains("label  Camera/Console/GoldNum: $37,500\n", screen);
                Assert.Contains("sprite Camera/Console/AddBG: addNot\n", screen);

                screen = run.Do("wait 9", "screen");
                Assert.Matches(@"spin .*bet=500", run.ServerLog.ToString());
                Assert.Matches(@"spin .*line=25", run.ServerLog.ToString());
                Assert.Matches(@"spin .*sid=1001", run.ServerLog.ToString());
                // The 15 reply icons are dealt three to a reel, in order.
                Assert.Equal(new[] { "3,5,3", "3,5,5", "3,5,1", "5,3,2", "4,6,7" }, Enumerable.Range(0, 5).Select(Reel));
                // Each win line has count 3, for icon 5 and icon 3, so each icon shows in three
                // boxes.
                Assert.Equal(3, Count(screen, @"RewardFather/reward_\d/Box_\d/GameSprite\(Clone\): 5\n"));
                Assert.Equal(3, Count(screen, @"RewardFather/reward_\d/Box_\d/GameSprite\(Clone\): 3\n"));
                Assert.Contains("label  Camera/Console/WinNum: $1,500\n", screen);
                // Equal to the reply's plg, 39,000.
                Assert.Contains("label  Camera/Console/GoldNum: $39,000\n", screen);
                Assert.Contains("label  Camera/LvExpShow/ExpNum: 30%\n", screen);
                Assert.Contains("sprite Camera/Console/SpinBG: spin\n", screen);
                Assert.Equal(39000, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
                Assert.Equal(1500, GameRun.Control.m_DBMgr.m_slotsDB.V_LastWin);
            }
        }

        // A stake of all the coins leaves none.
        [Fact]
        public void AStakeOfAllTheCoinsLeavesNone()
        {
            // 2,500 is the lowest stake, 100 × 25 lines, so one spin takes every coin.
            using (GameRun run = new GameRun(r => r.Edit("loading2", "gold=\"50000\"", "gold=\"2500\"")))
            {
                EnterMachine(run);
                Assert.Contains("label  Camera/Console/GoldNum: $0\n", Spin(run, 1.5));
            }
        }

        // The first game's spin is the tutorial's own: no post, no stake, a win of one total bet; the tutorial ends on
        // its own some seconds later, and the next spin goes to the server.
        [Fact]
        public void TheFirstSpinIsTheTutorialsOwnAndTheNextOneGoesToTheServer()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 6", "tap Mission_0", "wait 8");
                Assert.Equal(0, GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips);

                Spin(run, 10);
                Assert.DoesNotContain("spin ", run.ServerLog.ToString());
                Assert.Equal("5,2,3", Reel(0));
                Assert.Equal(0, GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips);

                string screen = run.Do("wait 15", "screen");
                // One total bet of 100 × 25 = 2,500 is won without a stake, so 50,000 + 2,500 =
                // 52,500.
                Assert.Contains("label  Camera/Console/WinNum: $2,500\n", screen);
                Assert.Contains("label  Camera/Console/GoldNum: $52,500\n", screen);
                Assert.Equal(1, GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips);
                Spin(run, 2);
                Assert.Matches(@"spin .*sid=1001", run.ServerLog.ToString());
            }
        }

        // Held for a second, spin opens the auto-spin choices; ten spins run by themselves, the counter counting down,
        // until a refused spin (a reply without <result>) gives the stake back, shows no win and stops them.
        [Fact]
        public void AutoSpinCountsDownUntilARefusedSpinGivesTheStakeBackAndStopsIt()
        {
            using (GameRun run = new GameRun())
            {
                EnterMachine(run);
                // No release here: holding for 1.5 s opens the auto-spin choices.
                run.Do("tap OnClickSpin", "wait 1.5");
                Assert.NotNull(GameRun.Find("AutoSpinPlane"));

                string screen = run.Do("tap OnClick10", "wait 0.5", "screen");
                Assert.Null(GameRun.Find("AutoSpinPlane"));
                Assert.Contains("label  Camera/Console/AutoSpinNum: 10\n", screen);
                Assert.Contains("sprite Camera/Console/SpinBG: AutoStop\n", screen);
                run.Do("wait 10");
                int spins = Count(run.ServerLog.ToString(), "spin .*-> replies/spin.xml");
                Assert.True(spins >= 2, spins + " spins");
                while (Count(run.ServerLog.ToString(), "spin .*-> replies/spin.xml") == spins) run.Do("wait 0.1");
                spins++;
                Assert.Contains("label  Camera/Console/AutoSpinNum: " + (11 - spins) + "\n", run.Screen());

                // From now on every spin is refused, starting with the next auto spin.
                run.Reply("spin", "<root></root>");
                screen = run.Do("wait 12", "screen");
                Assert.Equal(spins + 1, Count(run.ServerLog.ToString(), "spin .*-> replies/spin.xml"));
                Assert.Contains("label  Camera/Console/GoldNum: $48,250\n", screen);
                Assert.DoesNotContain("AutoSpinNum", screen);
                Assert.DoesNotContain("RewardFather", screen);
                Assert.Contains("sprite Camera/Console/SpinBG: spin\n", screen);
                Assert.Equal(0, GameRun.Control.m_DBMgr.m_slotsDB.V_AutoSpinNum);
                Assert.Equal(48250, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
                // No post in five more seconds shows that auto spin has stopped and is not merely
                // paused.
                run.Do("wait 5");
                Assert.Equal(spins + 1, Count(run.ServerLog.ToString(), "spin .*-> replies/spin.xml"));
            }
        }

        // The demo's other reel layouts: 5x4 (FranksteinCash, 40 lines) and the ThreeThreeThree panel (TajTreasure); the
        // reply's icons go reel by reel, as many to a reel as the layout has rows.
        [Theory]
        [InlineData("Mission_2", "Reels5x4", "40", "3,5,3,3|5,5,3,5|1,5,3,2|4,6,7,8|9,1,2,4")]
        [InlineData("Mission_7", "Reels333", "25", "3,5,3|3,5,5|3,5,1|5,3,2|4,6,7")]
        public void EachReelLayoutStopsOnTheReplysIcons(string mission, string panel, string lines, string reels)
        {
            using (GameRun run = new GameRun())
            {
                EnterMachine(run, mission, true);
                Assert.NotNull(GameRun.Find("Camera/SlotsAndReward/" + panel));
                string screen = Spin(run, 10);
                Assert.Matches("spin .*line=" + lines, run.ServerLog.ToString());
                // In the 5x4 layout the 20 reply icons go four to a reel.
                Assert.Equal(reels.Split('|'), Enumerable.Range(0, 5).Select(Reel));
                Assert.Contains("label  Camera/Console/WinNum: $750\n", screen);
                Assert.Equal(6, Count(screen, @"RewardFather/reward_\d/Box_\d/GameSprite"));
            }
        }

        // Minus, add and max step through the player's bets (loading2 @bet: 100, 500, 1000): the Bet and TotalBet labels
        // follow, max shows the MAX BET title and turns add off, the lowest bet turns minus off; while the reels spin the
        // bet stays.
        [Fact]
        public void TheBetButtonsStepThroughThePlayersBetsButNotWhileTheReelsSpin()
        {
            using (GameRun run = new GameRun())
            {
                EnterMachine(run);
                string screen = run.Screen();
                Assert.Contains("label  Camera/Console/Bet: 100\n", screen);
                Assert.Contains("sprite Camera/Console/MinBG: minusNot\n", screen);

                screen = run.Do("tap OnClickMaxBet", "screen");
                Assert.Contains("label  Camera/Console/Bet: 1,000\n", screen);
                Assert.Contains("label  Camera/Console/TotalBet: 25,000\n", screen);
                Assert.Contains("label  Camera/Console/BetTitle: MAX BET\n", screen);
                Assert.Contains("sprite Camera/Console/AddBG: addNot\n", screen);
                Assert.False(GameRun.Find("Console").GetComponent<GameConsole_pre>().AddBox.enabled);

                screen = run.Do("tap OnClickMinus", "tap OnClickMinus", "screen");
                Assert.Contains("label  Camera/Console/Bet: 100\n", screen);
                Assert.Contains("label  Camera/Console/TotalBet: 2,500\n", screen);
                Assert.Contains("label  Camera/Console/BetTitle: BET\n", screen);
                Assert.Contains("sprite Camera/Console/MinBG: minusNot\n", screen);
                Assert.Contains("sprite Camera/Console/AddBG: add\n", screen);

                // The add tap lands while the reels spin, so Bet stays 100 and the post carries
                // bet=100.
                screen = run.Do("tap OnClickSpin", "tap OnClickedSpinRelease", "wait 0.5", "tap OnClickAdd", "screen");
                Assert.Contains("label  Camera/Console/Bet: 100\n", screen);
                run.Do("wait 1");
                Assert.Matches(@"spin .*bet=100", run.ServerLog.ToString());
            }
        }

        // Once the reply is in (the spin button shows "spinStop"), a second tap stops the reels at once: the win shows
        // well before the reels would have stopped by themselves.
        [Fact]
        public void ATapOnceTheReplyIsInStopsTheReelsAtOnce()
        {
            using (GameRun run = new GameRun())
            {
                EnterMachine(run);
                // At 1.3 s the reply is in and the button shows spinStop, so the next tap stops
                // the reels.
                Assert.Contains("sprite Camera/Console/SpinBG: spinStop\n", Spin(run, 1.3));
                string screen = run.Do("tap OnClickSpin", "tap OnClickedSpinRelease", "wait 2", "screen");
                Assert.Contains("label  Camera/Console/WinNum: ", screen);
                Assert.Equal("3,5,3", Reel(0));

                // No win after 3.3 s, which is longer than the 1.3 + 2 s above. The earlier win
                // therefore came from the stop tap and not from the reels stopping by themselves.
                screen = Spin(run, 3.3);
                Assert.DoesNotContain("label  Camera/Console/WinNum: ", screen);
            }
        }

        /// <summary>
        /// Records each event as its id and first parameter.
        /// </summary>
        sealed class Recorder : EventHandler
        {
            public readonly List<string> Seen = new List<string>();
            public void HandleEventMsg(EM_GAMEEVENT id, string p1, string p2) { Seen.Add(id + " " + p1); }
        }

        static string Result(string attributes)
        {
            return "<root><result icons=\"3,5,3,3,5,5,3,5,1,5,3,2,4,6,7\" special=\"\" " + attributes + "/></root>";
        }

        // The spin reply as SlotsMachineDB reads it: the win lines ("lineId,icon,count,bonus", a lineId 0 naming its
        // cells), the reward style they make with the specials, five of a kind (told once), coins and exp; a late second
        // reply is dropped; a refused spin (no <result>) stops auto spin and gives back the stake when the coins cover it.
        [Fact]
        public void TheSpinReplyIsReadIntoLinesRewardStyleFiveOfAKindCoinsAndARefusal()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 6");
                DBManager db = GameRun.Control.m_DBMgr;
                SlotsMachineDB slots = db.m_slotsDB;
                db.m_SettingDB.V_NoviceTips = 1;
                // Loads the machine's data directly, without entering the machine, so replies can
                // be fed straight to SlotsMachineDB.
                slots.F_InitSlots(db.m_MissionDB.F_GetChapterInfoByName("IcePrincess"));
                // Sets the reply, then starts the request without any button, and waits for the
                // reply to be read.
                System.Action<string> spin = xml => { run.Reply("spin", xml); slots.F_RandFromServer(); run.Do("wait 0.2"); };

                spin(Result("win=\"500\" line=\"7,4,3,500\" plg=\"60000\" exp=\"400\" cutexp=\"250\""));
                Assert.Equal(1, slots.V_WinRuleNum);
                Assert.Equal(7, slots.F_GetLineIdByIndex(0));
                Assert.Equal(3, slots.F_GetWinIconNumByLine(0));
                Assert.Equal("500", slots.F_GetLineBonusByIndex(0));
                Assert.Equal(EM_RewardStyle.goldReward, slots.V_RewardStyle);
                Assert.False(slots.V_IsMaxIconShow);
                Assert.Equal("5", slots.F_GetIconByIndex(1));
                Assert.Equal(500, slots.V_LastWin);
                Assert.Equal(60000, db.m_LvDB.V_GetNowPoint);
                Assert.Equal(400, db.m_LvDB.V_ExpNum);
                Assert.Equal(250, db.m_LvDB.V_CutExpNum);

                spin(Result("win=\"750\" line=\"1,5,5,500|2,3,3,250\" plg=\"60750\""));
                Assert.Equal(2, slots.V_WinRuleNum);
                Assert.Equal(EM_RewardStyle.multiGoldReward, slots.V_RewardStyle);
                Assert.True(slots.V_IsMaxIconShow);
                // Reading V_IsMaxIconShow clears it, so five of a kind is reported only once.
                Assert.False(slots.V_IsMaxIconShow);

                // A lineId of 0 names its cells joined by '_'. The count of 3 comes from the three
                // cells 2, 5 and 14.
                spin(Result("win=\"100\" line=\"0,13,2_5_14,100\" plg=\"60850\""));
                Assert.Equal(0, slots.F_GetLineIdByIndex(0));
                Assert.Equal("2,5,14", slots.F_GetLineIdListByIndex(0));
                Assert.Equal(3, slots.F_GetWinIconNumByLine(0));
                Assert.True(slots.V_IsMaxIconShow);

                spin(Result("win=\"600\" line=\"1,5,3,500|0,13,2_5_14,100\" plg=\"60950\""));
                Assert.Equal("2,5,14", slots.F_GetLineIdListByIndex(1));

                spin(Result("win=\"0\" line=\"\" plg=\"60850\"").Replace("special=\"\"", "special=\"0,12,0_6_12\""));
                Assert.Equal(EM_RewardStyle.SpecialReward, slots.V_RewardStyle);
                Assert.Equal(0, slots.V_WinRuleNum);
                // A second reply delivered straight to the callback. It is dropped: no win is
                // recorded and plg 99999 is ignored.
                typeof(SlotsMachineDB).GetMethod("RandResult_CallBack", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(slots, new object[] { Result("win=\"900\" line=\"1,5,3,900\" plg=\"99999\"") });
                Assert.Equal(0, slots.V_LastWin);
                Assert.Equal(60850, db.m_LvDB.V_GetNowPoint);

                spin(Result("win=\"750\" line=\"1,5,3,500|2,3,3,250\" plg=\"61600\"").Replace("special=\"\"", "special=\"0,12,0_6_12\""));
                Assert.Equal(EM_RewardStyle.goldAndSpecial, slots.V_RewardStyle);

                Recorder events = new Recorder();
                GameRun.Control.m_EventMgr.RegisterEvent(EM_GAMEEVENT.GetBuyPropResult, events);
                // A refused spin raises GetBuyPropResult with "0", sets no reward and gives the
                // stake back on top of 61,600.
                spin("<root></root>");
                Assert.Equal(new[] { "GetBuyPropResult 0" }, events.Seen);
                Assert.Equal(EM_RewardStyle.noReward, slots.V_RewardStyle);
                Assert.Equal(0, slots.V_WinRuleNum);
                Assert.Equal(61600 + slots.V_PlayCost, db.m_LvDB.V_GetNowPoint);

                // Coins set to exactly one stake. After the refusal the balance is that stake
                // again.
                db.m_LvDB.F_SetPlayerPoint(slots.V_PlayCost);
                spin("<root></root>");
                Assert.Equal(slots.V_PlayCost, db.m_LvDB.V_GetNowPoint);
            }
        }
    }
}
