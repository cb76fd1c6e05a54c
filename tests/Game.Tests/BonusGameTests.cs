using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // A spin reply with @game takes the player through the machine's bonus game (the intro effect, the scene
    // the machine's getSlotInfo @sh/@gt names, the "speacial" result) and back to the machine with the win.
    public class BonusGameTests
    {

        // Runs the game until the condition holds, half a second at a time, for at most the given seconds.
        internal static void WaitFor(GameRun run, Func<bool> done, float seconds)
        {
            // The condition is checked before the first step, so one already true runs no time;
            // otherwise it is seen only at a step's end, up to 0.5 s late. 25 seconds allow at
            // most 50 steps.
            for (float t = 0; t < seconds && !done(); t += 0.5f) run.Do("wait 0.5");
            Assert.True(done(), "not reached in " + seconds + " s; screen:\n" + run.Screen());
        }

        // From the lobby into machine Mission_n (its pack downloaded by the first tap), past the tutorial's own spin.
        internal static void EnterMachine(GameRun run, int n)
        {
            run.Do("wait 6");
            GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips = 1;
            // The first tap only fetches the machine's pack; the five seconds let it arrive before
            // the second tap opens the machine.
            run.Do("tap Mission_" + n, "wait 5", "tap Mission_" + n);
            // The Console is waited for as well as the level name, since the machine is not usable
            // until its Console exists.
            WaitFor(run, () => Application.loadedLevelName == "Game" && GameRun.Find("Console") != null, 15);
            run.Do("wait 2");
        }

        internal static void Spin(GameRun run)
        {
            // The press and then the release, in that order, make one spin.
            run.Do("tap OnClickSpin", "tap OnClickedSpinRelease");
        }

        // FranksteinCash: getSlotInfo @sh 5th field 1 (the "MiniGame" scene, GameSet NewGameRoot), SlotsSet
        // ChangeBGEffOnce@miniGameEffOnce 0 (the intro effect). The shipped speacial reply: six boxes to open.
        [Fact]
        public void ABonusGameSpinPlaysTheIntroTheBoxesAndAddsTheWin()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Shipped("examples/spin-bonusgame.xml"))))
            {
                EnterMachine(run, 2);
                Spin(run);

                WaitFor(run, () => run.Screen().Contains("MiniGameStart(Clone)/EffObj: MiniGameStartEff"), 25);
                WaitFor(run, () => Application.loadedLevelName == "MiniGame" && GameRun.Find("StartWin") != null, 10);
                // The second tap on OnClickStart must not send another request; the server log
                // must hold exactly one speacial line for that sid.
                run.Do("tap OnClickStart", "tap OnClickStart", "wait 1");
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.ServerLog.ToString(), "speacial .*sid=1003"));

                // a second tap on an opened box, and a tap while a box opens, are ignored
                run.Do("tap ClickBox_0", "wait 3", "tap ClickBox_0", "tap ClickBox_1", "tap ClickBox_2", "wait 3");
                string screen = run.Screen();
                // Two boxes are open here. Box 1 holds 200 of the 300 shown, so box 0 held 100,
                // and six boxes minus the two opened leaves the 4 steps.
                Assert.Contains("ClickBox_1/ScoreNum: 200", screen);
                Assert.DoesNotContain("ClickBox_2/ScoreNum", screen);
                Assert.Contains("LastStep/LastStep: 4", screen);
                Assert.Contains("AllScore/AllScoreLab: 300", screen);

                // Boxes 2 to 5 are opened, six in all, for the 950 total.
                for (int i = 2; i < 6; i++) run.Do("tap ClickBox_" + i, "wait 3");
                WaitFor(run, () => GameRun.Find("EndWin") != null, 10);
                screen = run.Screen();
                Assert.Contains("End/EndWin/Lab_Score: 950", screen);
                Assert.Contains("ClickBox_7/ScoreNum: 80", screen);   // the unopened boxes show what they held
                // The stored reward must match the end window's label.
                Assert.Equal(950, GameRun.Control.m_DBMgr.m_RedoubleDB.V_GetAllReward);

                run.Do("tap OnClickEnd");
                WaitFor(run, () => Application.loadedLevelName == "Game" && GameRun.Find("Console") != null, 15);
                // This is 48,250, the balance the next test keeps after the same spin reply, plus
                // the 950 win.
                WaitFor(run, () => run.Screen().Contains("label  Camera/Console/GoldNum: $49,200"), 10);
                Assert.Equal(49200, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
        }

        // The harmless mistake: a result reply without <result>. The GameSysErr popup shows; its close goes back to
        // the machine (MiniGameView.OnClickEnd), the coins as they were.
        [Fact]
        public void AResultWithoutResultShowsTheErrorAndItsCloseGoesBackToTheMachine()
        {
            using (GameRun run = new GameRun(r =>
            {
                r.Reply("spin", GameRun.Shipped("examples/spin-bonusgame.xml"));
                r.Reply("speacial", GameRun.Shipped("examples/speacial-noresult.xml"));
            }))
            {
                EnterMachine(run, 2);
                Spin(run);
                WaitFor(run, () => Application.loadedLevelName == "MiniGame" && GameRun.Find("StartWin") != null, 35);

                run.Do("tap OnClickStart", "wait 1");
                Assert.Contains("GameSysErr(Clone)/TitleLab: Connection Lost", run.Screen());
                // The error comes before any box is built, so nothing can be opened behind the
                // popup.
                Assert.Null(GameRun.Find("ClickBox_0"));

                run.Do("tap OnClickClose");
                WaitFor(run, () => Application.loadedLevelName == "Game" && GameRun.Find("Console") != null, 15);
                run.Do("wait 2");
                // This is the same 48,250 the first test reaches before its win is added, so the
                // failed result adds nothing.
                Assert.Contains("label  Camera/Console/GoldNum: $48,250", run.Screen());
            }
        }

        // The old scenes: TajTreasure's getSlotInfo @gt 4 (SelectMutli) opens "PicksMutli", whose result holds coins,
        // a multiplier (M_k) and a new pick count (P_n, counted from the start); at the end the multiplier flies to
        // the score, which becomes @win.
        [Fact]
        public void AMultiplierBonusGameCountsPicksAndMultipliesTheScore()
        {
            using (GameRun run = new GameRun(r =>
            {
                r.Reply("spin", GameRun.Shipped("examples/spin-bonusgame.xml"));
                r.Reply("speacial", GameRun.Shipped("examples/speacial-picksmutli.xml"));
            }))
            {
                EnterMachine(run, 7);
                Spin(run);
                WaitFor(run, () => Application.loadedLevelName == "PicksMutli" && GameRun.Find("StartBox") != null, 35);

                run.Do("tap OnClickStart", "wait 1");
                // The game starts with four picks; the P_n in later results changes that count.
                Assert.Contains("Picks/LastPicksLab: 4", run.Screen());
                for (int i = 0; i < 4; i++) run.Do("tap selBox_" + i, "wait 1");
                string screen = run.Screen();
                Assert.Contains("Mutil/Label: x2", screen);
                Assert.Contains("Picks/LastPicksLab: 2", screen);     // P_5 after three picks: five in all
                Assert.Contains("Score/Scorelab: 300", screen);
                // Picks 5 and 6 use the two left, after which the end box appears.
                run.Do("tap selBox_4", "wait 1", "tap selBox_5", "wait 1");

                WaitFor(run, () => GameRun.Find("EndBox") != null, 10);
                screen = run.Screen();
                Assert.Contains("Score/Scorelab: 1,300", screen);
                Assert.Contains("EndBox/LabAllScore: 1,300", screen);
                run.Do("tap OnClickEnd");
                WaitFor(run, () => Application.loadedLevelName == "Game" && GameRun.Find("Console") != null, 15);
                // This is 1,300 over the 48,250 that the same spin reply leaves, so the balance
                // gains the multiplied end score.
                Assert.Equal(49550, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
        }

        // AlohaBeach's @gt 1 (Selectlimit) opens "Redouble": a 0 in @num is a fail, marked by the next X; the score
        // counts the first @endFlag+1 values.
        [Fact]
        public void ALimitedPickBonusGameMarksTheZeroBoxesAsFails()
        {
            using (GameRun run = new GameRun(r =>
            {
                r.Reply("spin", GameRun.Shipped("examples/spin-bonusgame.xml"));
                r.Reply("speacial", GameRun.Shipped("examples/speacial-fails.xml"));
            }))
            {
                EnterMachine(run, 5);
                Spin(run);
                WaitFor(run, () => Application.loadedLevelName == "Redouble" && GameRun.Find("StartBox") != null, 35);

                // selBox_1 opens a 0, so it shows X and lights the first fail mark.
                run.Do("tap OnClickStart", "wait 1", "tap selBox_0", "wait 1", "tap selBox_1", "wait 1");
                string screen = run.Screen();
                Assert.Contains("selBox_1/ScoreNum: X", screen);
                Assert.Contains("Err/err1: over", screen);
                // Only one fail so far, so the second mark must not show yet.
                Assert.DoesNotContain("Err/err2", screen);
                for (int i = 2; i < 6; i++) run.Do("tap selBox_" + i, "wait 1");
                Assert.Contains("Err/err2: over", run.Screen());
                // The remaining taps bring the fails to two.
                Assert.Equal(2, GameRun.Control.m_DBMgr.m_RedoubleDB.V_GetErrNum);

                WaitFor(run, () => GameRun.Find("EndBox") != null, 10);
                screen = run.Screen();
                Assert.Contains("Score/Scorelab: 650", screen);
                Assert.Contains("EndBox/LabAllScore: 650", screen);
                // Unopened boxes still show their values at the end.
                Assert.Contains("selBox_7/ScoreNum: 20", screen);
            }
        }

        // JungleWildII's @gt 3 (SelectPickNum) opens "PicksDouble": @num "cards|boxes", @endFlag "card index|opens-1".
        // The picked card shows the card value the server chose, the others the rest; a second card takes no tap.
        [Fact]
        public void APickCountBonusGameShowsTheChosenCardThenOpensThatManyBoxes()
        {
            using (GameRun run = new GameRun(r =>
            {
                r.Reply("spin", GameRun.Shipped("examples/spin-bonusgame.xml"));
                r.Reply("speacial", GameRun.Shipped("examples/speacial-picksdouble.xml"));
            }))
            {
                EnterMachine(run, 10);
                Spin(run);
                WaitFor(run, () => Application.loadedLevelName == "PicksDouble" && GameRun.Find("new_2") != null, 35);

                run.Do("tap new_2", "wait 1");
                // The first card turns the other cards' colliders off, so this tap prints the
                // refusal.
                Assert.Equal("tap new_0: its collider is off, the tap does nothing\n", run.Do("tap new_0"));
                Assert.Contains("StartBox/new_2/ScoreLab: 5", run.Screen());
                // The other cards show their values only after this delay.
                run.Do("wait 2.5");
                string screen = run.Screen();
                Assert.Contains("StartBox/new_0/ScoreLab: 3", screen);
                Assert.Contains("StartBox/new_1/ScoreLab: 7", screen);

                WaitFor(run, () => GameRun.Find("selBox_0") != null, 5);
                // The chosen card's 5 becomes the number of boxes to open.
                Assert.Contains("Picks/LastPicksLab: 5", run.Screen());
                // Six taps, from 7 down to 2, for five picks.
                for (int i = 7; i > 1; i--) run.Do("tap selBox_" + i, "wait 1");
                screen = run.Screen();
                Assert.Contains("Score/Scorelab: 1,050", screen);
                Assert.Contains("selBox_3/ScoreNum: 300", screen);
                // the sixth tap comes after the end, when the rest are open with the values left
                Assert.Contains("selBox_0/ScoreNum: 80", screen);
                Assert.Contains("selBox_2/ScoreNum: 40", screen);
                WaitFor(run, () => GameRun.Find("EndBox") != null, 10);
                Assert.Contains("EndBox/LabAllScore: 1,050", run.Screen());
            }
        }

        // The pick-N spin bonus (littlebonus "1|values|N", GoldenPhoenix's SlotsSet SpinBonus): a picked chip takes
        // no second pick, so N picks reveal the first N values.
        [Fact]
        public void APickedSpinBonusChipTakesNoSecondPick()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Shipped("examples/spin-spinbonus-pickn.xml"))))
            {
                EnterMachine(run, 8);
                Spin(run);
                WaitFor(run, () => run.Screen().Contains("SpinBonusNew(Clone)/LifeText: 3"), 25);
                // The wait lets the bonus's intro finish before the chips take taps.
                run.Do("wait 5");

                // Only the second tap on new_1 prints the refusal, so the first one was taken.
                Assert.Equal("tap new_1: its collider is off, the tap does nothing\n", run.Do("tap new_1", "wait 1.5", "tap new_1"));
                run.Do("tap new_3", "wait 1.5", "tap new_4", "wait 1.5");
                string screen = run.Screen();
                Assert.Contains("SpinBonusNew(Clone)/WinText: 600", screen);
                Assert.Contains("new_1/ScoreLab: 100", screen);
                Assert.Contains("new_4/ScoreLab: 300", screen);
                Assert.Contains("new_5/ScoreLab: 600", screen);

                WaitFor(run, () => run.Screen().Contains("EndGameObj/Lab_Score: 600"), 5);
                run.Do("tap OnClickEnd", "wait 3");
                // Ending the bonus must remove its object and empty the stored spin-bonus list.
                Assert.Null(GameRun.Find("SpinBonusNew(Clone)"));
                Assert.Empty(GameRun.Control.m_DBMgr.m_slotsDB.v_SpinBonus);
            }
        }
    }
}
