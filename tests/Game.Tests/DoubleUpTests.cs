using System.IO;
using Xunit;

namespace Game.Tests
{
    // After a win whose spin reply offers it (@wm), the Double button opens the card game; the "wm" reply says
    // win or lose; the take button, or the loss, closes it and the coins follow. And the double-win / double-race
    // activity badges of the Game scene.
    public class DoubleUpTests
    {

        /// <summary>
        /// BtnDouble shows only when the spin reply offers the game, so the wait allows up to 20 s
        /// for the spin and the win to finish.
        /// </summary>
        static void OpenDoubleGame(GameRun run)
        {
            BonusGameTests.Spin(run);
            BonusGameTests.WaitFor(run, () => GameRun.Find("BtnDouble") != null, 20);
            run.Do("tap BtnDouble", "wait 1");
        }

        [Fact]
        public void AWonCardDoublesTheLastWinAndTheTakeButtonAddsIt()
        {
            // The example spin reply offers the double game.
            using (GameRun run = new GameRun(r => r.Reply("spin", GameRun.Shipped("examples/spin-double.xml"))))
            {
                BonusGameTests.EnterMachine(run, 6);
                OpenDoubleGame(run);
                string screen = run.Screen();
                // 750 is the last win, the stake of the card game; Old1 and Old2 are the earlier
                // cards.
                Assert.Contains("DoubleGame(Clone)/WinBouns_Lab: 750", screen);
                Assert.Contains("DoubleGame(Clone)/Old1: 2", screen);
                Assert.Contains("DoubleGame(Clone)/Old2: 4", screen);
                // The Double button is hidden while the game is open.
                Assert.Null(GameRun.Find("BtnDouble"));

                run.Do("tap Btn1", "wait 0.5");
                // The lookaheads accept the post's fields in any order: Btn1 is button=1, and sid
                // is the machine's id.
                Assert.Matches(@"wm (?=.*type=1)(?=.*button=1)(?=.*sid=1007).* -> replies/wm.xml", run.ServerLog.ToString());
                // Once a card is picked, the other cards take no tap until the reply has been
                // shown.
                Assert.Equal("tap Btn2: its collider is off, the tap does nothing\n", run.Do("tap Btn2"));
                run.Do("wait 5");
                screen = run.Screen();
                // The won card doubles the stake: 750 x 2 = 1,500.
                Assert.Contains("DoubleGame(Clone)/WinBouns_Lab: 1,500", screen);
                Assert.Contains("tempPai0/PaiSprite: 7", screen);

                run.Do("tap TakeObj", "wait 3");
                Assert.Null(GameRun.Find("DoubleGame(Clone)"));
                // 49000 is 750 over the 48250 that a forgone game keeps (next test): the doubled
                // win adds a second 750.
                Assert.Equal(49000, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
                Assert.Contains("label  Camera/Console/WinNum: $1,500", run.Screen());
            }
        }

        // The harmless mistake: closing the game before a pick (forgo) leaves the coins; and a "wm" reply without
        // root/result counts as a lost card, which takes the last win back.
        [Fact]
        public void ClosingBeforeAPickKeepsTheCoinsAndALostCardTakesTheWinBack()
        {
            using (GameRun run = new GameRun(r =>
            {
                r.Reply("spin", GameRun.Shipped("examples/spin-double.xml"));
                // A reply with no result element counts as a lost card.
                r.Reply("wm", "<root></root>");
            }))
            {
                BonusGameTests.EnterMachine(run, 6);
                OpenDoubleGame(run);
                // Taking before any pick forgoes the game; no card is played.
                run.Do("tap TakeObj", "wait 2");
                Assert.Null(GameRun.Find("DoubleGame(Clone)"));
                // 48250 is the balance with the spin's 750 win still in it.
                Assert.Equal(48250, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);

                OpenDoubleGame(run);
                run.Do("tap Btn4", "wait 4");
                Assert.Equal(0, GameRun.Control.m_DBMgr.m_slotsDB.V_DoubleGameValue);
                Assert.NotNull(GameRun.Find("LoseEff"));
                run.Do("wait 3");
                Assert.Null(GameRun.Find("DoubleGame(Clone)"));
                // 47500 is 750 under the balance after the forgone round.
                Assert.Equal(47500, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
            }
        }

        // getActivities @eventValues 13_x (double win) and 14_x (double race) with @time: each badge counts down and
        // hides when its time is out.
        [Fact]
        public void TheDoubleActivityBadgesCountDownAndHideWhenTheirTimeEnds()
        {
            // Only entries with time 7200 are cut to 20 s; the win badge still shows almost an
            // hour, so it carries another time.
            using (GameRun run = new GameRun(r => r.Reply("getActivities",
                GameRun.Shipped("examples/getActivities-double.xml").Replace("time=\"7200\"", "time=\"20\""))))
            {
                BonusGameTests.EnterMachine(run, 6);
                // each badge shows its countdown and its title in turn, 3 s each
                BonusGameTests.WaitFor(run, () => run.Screen().Contains("Camera/RaceDouble/CoolDown: 00:00:"), 4);
                // The badges show their countdown and their title in turn, so the wait allows 4 s
                // to catch the countdown.
                Assert.Matches(@"label  Camera/WinDouble/CoolDown: 00:59:\d\d", run.Screen());

                // After 20 s the race badge's time is out and it is hidden, while the win badge
                // keeps counting.
                run.Do("wait 20");
                BonusGameTests.WaitFor(run, () => run.Screen().Contains("Camera/WinDouble/CoolDown: 00:5"), 4);
                Assert.DoesNotContain("RaceDouble", run.Screen());
            }
        }
    }
}
