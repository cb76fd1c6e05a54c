using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The jackpots and the collect bars of the demo machines, from the lobby through their spins.
    public class JackpotBarsTests
    {
        /// <summary>
        /// A getter, so each test reads the DB of the run that is live at the time, never one left
        /// over from an earlier run.
        /// </summary>
        static SlotsMachineDB Slots { get { return GameRun.Control.m_DBMgr.m_slotsDB; } }

        // Into a machine of the lobby (Mission_N, twice: its pack downloads first), past the tutorial's own spin.
        static void Enter(GameRun run, string mission, float settle = 8)
        {
            run.Do("wait 6");
            // Set after the first wait and before the machine is entered. The tutorial test below
            // skips this step and gets the tutorial's own spin in place of the example reply's.
            GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
            // The last wait is the settle time: 14 seconds for the Mission_3 callers, the default
            // 8 for the rest.
            run.Do("tap " + mission, "wait 5", "tap " + mission, "wait " + settle);
        }

        static string Spin(GameRun run, float seconds)
        {
            // Returns the screen dump taken after the wait. The asserts match its "path: value"
            // lines, so a dump taken too early misses labels that are still counting.
            return run.Do("tap OnClickSpin", "tap OnClickedSpinRelease", "wait " + seconds, "screen");
        }

        // A spin that wins the Grand (spin-jackpot) plays the jackpot cells, the marks' flight ends the bar's
        // counters' update, the Grand's bonus panel pays its value when collected, and the spin's end goes on.
        [Fact]
        public void AJackpotWinIsPaidThroughItsBonusPanel()
        {
            // Every spin of this run is answered with the spin-jackpot example, whatever the bet.
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Example("spin-jackpot"))))
            {
                Enter(run, "Mission_3", 14);
                string screen = Spin(run, 13);

                Assert.Contains("JackPotBonus/m_BonusLab: Grand", screen);
                Assert.Contains("JackPotBonus/m_BonusValue: 21,000", screen);
                // The bar's counters have to be at their end values when the dump is taken, 13
                // seconds after the spin.
                Assert.Contains("JackPotBar/GrandGo: 2", screen);
                Assert.Contains("JackPotBar/GrandValue: 21,000.00", screen);

                // The collect pays the panel, and the 12-second wait lets the spin's end finish
                // before the coins are read.
                screen = run.Do("tap OnClickCollect", "wait 12", "screen");

                Assert.DoesNotContain("JackPotBonus", screen);
                Assert.Contains("label  Camera/Console/GoldNum: $69,250", screen);
                // Read last, so an exception thrown while the panel closes or the spin ends also
                // fails the test.
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The dragons of a spin (spin-dragons) come one kind after the other to their counters, then the
        // dragon bonus is paid.
        [Fact]
        public void CollectedDragonsFillTheirCountersAndPayTheBonus()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Example("spin-dragons"))))
            {
                Enter(run, "Mission_6");
                string screen = run.Screen();
                // The counter is read before the spin so the change can be checked: Dragons1 goes
                // 3 -> 5, and Dragons2 ends at 3.
                Assert.Contains("DragonsBar/Dragons1Go: 3", screen);

                screen = Spin(run, 20);

                Assert.Contains("DragonsBar/Dragons1Go: 5", screen);
                Assert.Contains("DragonsBar/Dragons2Go: 3", screen);
                Assert.Contains("DragonsBonus/m_BonusValue: $1,000", screen);

                screen = run.Do("tap OnClickCollect", "wait 6", "screen");

                Assert.DoesNotContain("DragonsBonus", screen);
                Assert.Contains("label  Camera/Console/GoldNum: $48,750", screen);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The tutorial's own spin carries no @isJackpot: the bar keeps its values (StartMove once threw here).
        [Fact]
        public void ATutorialSpinOnAJackpotMachineLeavesTheBarAsItWas()
        {
            using (GameRun run = new GameRun())
            {
                // Enter is not used here and V_NoviceTips is left as it is, so the first spin is
                // the tutorial's; the next line checks that it is still 0.
                run.Do("wait 6", "tap Mission_3", "wait 5", "tap Mission_3", "wait 8");
                Assert.Equal(0, GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips);

                string screen = Spin(run, 8);

                Assert.Equal(0, Engine.ExceptionCount);
                // No jackpot is counted, and the Mini and Grand values below are still those from
                // before the spin.
                Assert.Equal(0, Slots.F_GetJackPotCount());
                Assert.Contains("JackPotBar/MiniValue: 1,000.00", screen);
                Assert.Contains("JackPotBar/GrandValue: 20,000.00", screen);
            }
        }

        // The harmless mistake: a bet below the jackpot's minimum bet (the last i_j part) shows the Grand locked and
        // keeps its mark from flying; a bet at or above it unlocks it.
        [Fact]
        public void TheGrandShowsLockedBelowTheJackpotsMinimumBet()
        {
            using (GameRun run = new GameRun(r =>
            {
                // The same i_j entry is edited in all three replies that carry it. The closing
                // quote in the pattern matches only the entry's last part, which goes from 2,500
                // to 12,500.
                foreach (string action in new[] { "loading2", "getSlotDynamicInfo", "getSlotInfo" })
                    r.Edit(action, "4_1_5_20000_2500\"", "4_1_5_20000_12500\"");
            }))
            {
                Enter(run, "Mission_3", 14);
                string screen = run.Screen();

                Assert.Contains("label  Camera/Console/TotalBet: 2,500", screen);
                Assert.Contains("JackPotBar/GrandMinBet/GrandMinBetLab: 12,500.00", screen);
                // The starting total bet of 2,500 is below the 12,500 minimum, so the lock is on.
                Assert.True(Slots.V_IfJackPotMinBetStart);

                // One OnClickAdd raises the bet from 2,500 to 12,500. That equals the minimum,
                // which is enough to unlock.
                screen = run.Do("tap OnClickAdd", "wait 1", "screen");

                Assert.Contains("label  Camera/Console/TotalBet: 12,500", screen);
                Assert.DoesNotContain("GrandMinBetLab", screen);
                Assert.False(Slots.V_IfJackPotMinBetStart);
            }
        }

        // Spin reply play 65 (the collect-icon jackpot), read through the game's own spin: a win without changed
        // cells (4 parts) once read a 5th part that is not there; with it, the changed cells; an empty entry clears.
        [Fact]
        public void APlay65WinReadsItsChangedCellsOnlyWhenTheyAreThere()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 6");
                GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
                // The machine is set up in SlotsMachineDB directly rather than entered from the
                // lobby. Each spin below is asked for through F_RandFromServer alone.
                MissionDB.MissionInfo mission = GameRun.Control.m_DBMgr.m_MissionDB.F_GetChapterInfoByName("FairyForest");
                Slots.F_InitSlots(mission);
                string spin = GameRun.Example("spin-collecticonjackpot");

                // Dropping "_6,8" leaves the win with four parts, so no changed cells; ChPos must
                // then stay null.
                run.Reply("spin", spin.Replace("_1100_0_6,8\"", "_1100_0\""));
                Slots.F_RandFromServer();
                // The asserts come after a short wait, so the reply has been read before they run.
                run.Do("wait 0.5");

                Assert.Equal(0, Engine.ExceptionCount);
                Assert.True(Slots.HasCollectIconJackPot);
                Assert.Equal("1100", mission.CollectIconBonusNow);
                Assert.Equal(0, mission.CollectIconBonusPos);
                Assert.Equal("1100", mission.CollectIconBonus[0]);
                Assert.Null(Slots.ChPos);

                run.Reply("spin", spin);
                Slots.F_RandFromServer();
                run.Do("wait 0.5");

                // The whole example carries the fifth part "6,8", which is read into ChPos as its
                // two cells.
                Assert.Equal(new[] { "6", "8" }, Slots.ChPos);

                // Closing the attribute right after "65:" empties the entry and moves the rest of
                // the old value into an extra x attribute, so the reply stays well-formed.
                run.Reply("spin", spin.Replace("play=\"65:", "play=\"65:\" x=\""));
                Slots.F_RandFromServer();
                run.Do("wait 0.5");

                // An empty 65 entry clears all three: the flag, the cells and the mission's
                // CollectIconBonus.
                Assert.False(Slots.HasCollectIconJackPot);
                Assert.Null(Slots.ChPos);
                Assert.Null(mission.CollectIconBonus);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The once-jackpot bar (spin-oncejackpot): the collected icons fly to it, its reward panel opens while the
        // spin's end runs on and holds the next spin (StartRewardTopCollectNum) until the panel pays and closes.
        [Fact]
        public void AOnceJackpotRewardHoldsTheNextSpinUntilItsPanelPays()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Example("spin-oncejackpot"))))
            {
                Enter(run, "Mission_6");
                Assert.Contains("OnceJackpotBarObj/GrandLab: 20,000", run.Screen());

                string screen = Spin(run, 12);

                Assert.Contains("OnceJackPotBonus(Clone)/WinBonus: 5,200", screen);
                Assert.True(GameRun.Find("Camera/alertCamera/OnceJackPotBonus(Clone)/Major").activeSelf);
                // The held amount equals the panel's WinBonus of 5,200, and while it is nonzero
                // the spin button shows spinNot.
                Assert.Equal(5200, Slots.StartRewardTopCollectNum);
                Assert.Contains("sprite Camera/Console/SpinBG: spinNot", screen);

                screen = run.Do("tap OnClickClose", "wait 6", "screen");

                Assert.DoesNotContain("OnceJackPotBonus", screen);
                Assert.Equal(0, Slots.StartRewardTopCollectNum);
                // The "\n" keeps this from matching "spinNot".
                Assert.Contains("sprite Camera/Console/SpinBG: spin\n", screen);
                Assert.Contains("label  Camera/Console/GoldNum: $53,450", screen);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The top collect bar's multiplier pick (spin-movebar-minigame): each tile shows the next multiplier, the
        // third x2 ends it, and its win step pays coins x multiplier.
        [Fact]
        public void TheMoveBarsPickGamePaysThroughItsWinStep()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Example("spin-movebar-minigame"))))
            {
                Enter(run, "Mission_3", 14);
                string screen = Spin(run, 8);
                Assert.Contains("MoveBarMiniGame(Clone)/WinNumLab: $1,000", screen);

                // These five picks do not end the game; the panel has to be still open before the
                // sixth pick.
                run.Do("tap OnClickGoto Icon1", "tap OnClickGoto Icon5", "tap OnClickGoto Icon9", "tap OnClickGoto Icon2", "tap OnClickGoto Icon3");
                Assert.NotNull(GameRun.Find("MoveBarMiniGame(Clone)"));
                screen = run.Do("tap OnClickGoto Icon4", "wait 4", "screen");

                Assert.Null(GameRun.Find("MoveBarMiniGame(Clone)"));
                // 2,000 is the $1,000 of WinNumLab times the x2 that ended the picks.
                Assert.Contains("MoveBarWinStep(Clone)/label2: 2,000", screen);
                Assert.Contains("MoveBarWinStep(Clone)/label3: Coins", screen);

                screen = run.Do("tap OnClickClose", "wait 6", "screen");

                Assert.Equal(0, Slots.StartRewardTopCollectNum);
                Assert.Contains("label  Camera/Console/GoldNum: $50,250", screen);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The timed task bar counts its time down; the harmless mistake, a task whose time is up, shows its expired
        // state: no countdown, the expired mark.
        [Fact]
        public void TheTimedTaskBarCountsDownAndShowsItsExpiredState()
        {
            // The example's 48 entry is cut from seven parts to four for the running case. The
            // expired case uses its own example further down.
            string running = GameRun.Example("spin-timebar").Replace("48:3600_21_20_20_1000_200_800", "48:3600_21_5_20");
            using (GameRun run = new GameRun(r => r.Reply("spin", running)))
            {
                Enter(run, "Mission_5");
                TimeBar_pre bar = GameRun.Find("TimeBarObj").GetComponent<TimeBar_pre>();

                string screen = Spin(run, 8);

                // The seconds are not pinned, because the countdown runs during the wait.
                Assert.Matches(@"TimeBarObj/TimeBarTimeLab: 00:59:\d\d", screen);
                Assert.Contains("TimeBarObj/TimeBarType1/TimeBarTypeLab1: Win 20 times to get the bonus", screen);
                Assert.True(bar.TimeTrue[0].activeSelf);

                // From here on, spins get the expired example; the bar is the same component as
                // before.
                run.Reply("spin", GameRun.Example("spin-timebar-expired"));
                screen = Spin(run, 8);

                Assert.DoesNotContain("TimeBarTimeLab", screen);
                Assert.True(bar.TimeFalse[0].activeSelf);
                Assert.False(bar.TimeTrue[0].activeSelf);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The winner ticker of a machine names a notice's machine by its short id (sid 8: TajTreasure): the lobby's
        // getJackpot notices, which nothing in the lobby shows, come up once the player is in a machine.
        [Fact]
        public void TheWinnerTickerShowsTheLobbysJackpotNoticesInTheMachine()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 6");
                GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
                // The wait gives the lobby time to ask getJackpot. The lobby itself shows nothing
                // of the reply.
                run.Do("wait 12");
                Assert.Contains("getJackpot -> replies/getJackpot.xml", run.ServerLog.ToString());
                // The flag stays set while the lobby's notices are unshown. Showing them in the
                // machine clears it.
                Assert.True(GameRun.Control.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex());

                string screen = run.Do("tap Mission_7", "wait 5", "tap Mission_7", "wait 8", "screen");

                Assert.Contains("JackPotMove/JackPotTween/JackPotStr: Bob won the JACKPOT on TajTreasure!", screen);
                Assert.Contains("JackPotMove/JackPotTween/JackPotBonus: 50,000 COINS", screen);
                Assert.False(GameRun.Control.m_DBMgr.m_MissionDB.F_IfScenceJackPotIndex());
            }
        }

        // bonus panel, whose close pays it and hides the bar.
        [Fact]
        public void TheDailyTaskBarHidesOnceItsBonusIsPaid()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Example("spin-dailybonus"))))
            {
                Enter(run, "Mission_7");
                // Read before the spin so the 0/50 -> 50/50 change is checked.
                Assert.Contains("DailyBar/MainObj/DailyBarTex: 0/50", run.Screen());

                string screen = Spin(run, 8);

                Assert.Contains("DailyBar/MainObj/DailyBarTex: 50/50", screen);
                Assert.Contains("DailyBarBonus(Clone)/TimeBarT: $1,000", screen);

                screen = run.Do("tap OnClickClose", "wait 6", "screen");

                Assert.DoesNotContain("DailyBar", screen);
                // The daily bar's total is back to 0 once the panel has paid.
                Assert.Equal(0, Slots.V_DailyBarBonusAll);
                Assert.Contains("label  Camera/Console/GoldNum: $49,250", screen);
            }
        }

        // The picks on entering a jackpot machine (FairyForest): the jackpot bets (mission bj x lines), whose Back
        // closes it with the bet as it was (its Esc handler was empty), then the jackpot to double, which the next
        // spin sends once (selJackpot).
        [Fact]
        public void TheEntryPicksCloseOnBackAndSendTheDoubledJackpotWithTheNextSpin()
        {
            using (GameRun run = new GameRun())
            {
                Enter(run, "Mission_4");
                string screen = run.Screen();
                Assert.Contains("JackPotBet(Clone)/JackpotLab0: 2,500", screen);
                Assert.Contains("JackPotBet(Clone)/JackpotLab3: 50,000", screen);

                // The Back key's route: the EscCloseAlert event, not a tap on a button.
                GameRun.Control.m_EventMgr.SendEvent(EM_GAMEEVENT.EscCloseAlert);
                run.Do("wait 1");

                Assert.Null(GameRun.Find("JackPotBet(Clone)"));
                Assert.NotNull(GameRun.Find("DoubleJackPot(Clone)"));
                // Closing on Back keeps the bet at 2,500.
                Assert.Contains("label  Camera/Console/TotalBet: 2,500", run.Screen());

                run.Do("tap OnClick1", "wait 1");
                Assert.Equal(1, Slots.V_SelectedDoubleJackPot);
                Spin(run, 6);

                // The pick goes out with the next spin's request as selJackpot=1, and the -1 below
                // shows it is sent only once.
                Assert.Matches("spin .*selJackpot=1", run.ServerLog.ToString());
                Assert.Equal(-1, Slots.V_SelectedDoubleJackPot);
            }
        }
    }
}
