using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The win popups after a spin, the level-up, the pay table and the special-rule overlay.
    public class WinPopupsTests
    {
        static string Result(string win, string line, long plg, string more = "")
        {
            return "<root><result icons=\"3,5,3,3,5,5,3,5,1,5,5,2,4,5,7\" win=\"" + win + "\" line=\"" + line + "\" special=\"\" plg=\"" + plg + "\" exp=\"100\" cutexp=\"100\" " + more + "/></root>";
        }

        // Five 5s on line 1 for a big win (12 times the 2,500 total bet) that also levels up: five of a kind, the big win
        // (a first close skips its count, a second closes it), the level-up with its coins and bet, the machine it unlocks;
        // then the spin ends with the coins of the reply, which hold the level-up bonus.
        [Fact]
        public void FiveOfAKindABigWinAndALevelUpShowInTurnAndTheLevelUpUnlocksAMachine()
        {
            // 20,000 + 10,000 = 30,000, which is 12 times the 2,500 bet. The coins of 82,500 are
            // 47,500 plus the win and the 5,000 level-up bonus.
            using (GameRun run = new GameRun(r => r.Reply("spin", Result("30000", "1,5,5,20000|2,3,3,10000", 82500, "isLvlUp=\"1\""))))
            {
                DBManager db = GameRun.Control.m_DBMgr;
                SpinTests.EnterMachine(run);
                // ThreePanda is locked before the spin, and the level-up unlocks it.
                Assert.True(db.m_MissionDB.F_GetChapterInfoByName("ThreePanda").islcok);

                SpinTests.Spin(run, 8);
                Assert.Matches("getSlotLvlUp .*levelId=1001", run.ServerLog.ToString());
                Assert.NotNull(GameRun.Find("FiveInARow(Clone)"));
                // The big win waits until five of a kind is closed.
                Assert.Null(GameRun.Find("BigWinNew(Clone)"));

                run.Do("tap OnClickClose", "wait 2");
                Assert.Null(GameRun.Find("FiveInARow(Clone)"));
                Assert.NotNull(GameRun.Find("Camera/alertCamera/BigWinNew(Clone)/EffShow0"));
                // This close skips the count: the full $30,000 and Collect show, and the next
                // close shuts the popup.
                string screen = run.Do("tap OnClickClose", "wait 0.5", "screen");
                Assert.Contains("label  Camera/alertCamera/BigWinNew(Clone)/WinNum: $30,000\n", screen);
                Assert.NotNull(GameRun.Find("Camera/alertCamera/BigWinNew(Clone)/Collect"));

                screen = run.Do("tap OnClickClose", "wait 2", "screen");
                Assert.Null(GameRun.Find("BigWinNew(Clone)"));
                Assert.Contains("label  Camera/alertCamera/PlayerLevelUpNew(Clone)/LvNum: 2\n", screen);
                Assert.Contains("label  Camera/alertCamera/PlayerLevelUpNew(Clone)/BonusNum: 5,000 COINS\n", screen);
                Assert.Contains("label  Camera/alertCamera/PlayerLevelUpNew(Clone)/BetNUm: Max bet: 2,000\n", screen);
                Assert.Contains("label  Camera/LvExpShow/LvNum: 2\n", screen);

                screen = run.Do("tap OnClickclose", "wait 2", "screen");
                Assert.Null(GameRun.Find("PlayerLevelUpNew(Clone)"));
                Assert.NotNull(GameRun.Find("UnLockNewMissionNew(Clone)"));
                // The 30,000 win plus the 5,000 bonus gives 35,000.
                Assert.Contains("label  Camera/Console/MoveGoldNum: +35,000\n", screen);
                Assert.False(db.m_MissionDB.F_GetChapterInfoByName("ThreePanda").islcok);

                screen = run.Do("tap OnClickClose", "wait 4", "screen");
                Assert.Null(GameRun.Find("UnLockNewMissionNew(Clone)"));
                Assert.Contains("label  Camera/Console/GoldNum: $82,500\n", screen);
                Assert.Contains("sprite Camera/Console/SpinBG: spin\n", screen);
                Assert.Equal(2, db.m_LvDB.V_Level);
                Assert.Equal(82500, db.m_LvDB.V_GetNowPoint);
            }
        }

        // The win against the 2,500 total bet picks the show: under 10 times none, from 10 times a big win, from 20 a mega
        // win, from 50 the largest; each popup shows once a spin.
        [Fact]
        public void TheWinAgainstTheTotalBetPicksTheBigWinPopupOncePerSpin()
        {
            using (GameRun run = new GameRun())
            {
                SpinTests.EnterMachine(run);
                string[] shows = { null, "EffShow0", "EffShow1", "EffShow2" };
                // With a 2,500 bet, 24,999 is just under 10 times, 25,000 is 10, 50,000 is 20 and
                // 125,000 is 50. Each wins[i] selects shows[i].
                long[] wins = { 24999, 25000, 50000, 125000 };
                for (int i = 0; i < wins.Length; i++)
                {
                    run.Reply("spin", Result(wins[i].ToString(), "1,5,3," + wins[i], 50000));
                    SpinTests.Spin(run, 5);
                    foreach (string show in shows)
                        if (show != null) Assert.True((GameRun.Find("Camera/alertCamera/BigWinNew(Clone)/" + show) != null) == (show == shows[i]), wins[i] + ": " + show);
                    // The first win has no popup. For the others, the first close skips the count
                    // and the second shuts the popup.
                    if (i > 0) run.Do("tap OnClickClose", "tap OnClickClose", "wait 1");
                    Assert.Null(GameRun.Find("BigWinNew(Clone)"));
                    // A further second without the popup coming back shows it appeared only once
                    // this spin.
                    run.Do("wait 1");
                    Assert.Null(GameRun.Find("BigWinNew(Clone)"));
                }
            }
        }

        static int Count(string text, string pattern) { return Regex.Matches(text, pattern).Count; }

        /// <summary>
        /// Joins the digits of the shown pages in screen order, such as "0123". \d takes one digit,
        /// which is enough for the four pages.
        /// </summary>
        static string Pages(string screen)
        {
            string shown = "";
            foreach (Match m in Regex.Matches(screen, @"PlayTablePanel/Pages/MissionGroup_(\d)/BGImg")) shown += m.Groups[1].Value;
            return shown;
        }

        // The info button opens the pack's pay table: its two pages (PlayTable @BG) as four, the last one before the
        // first; the page arrows turn it, the view following the page and the far page hidden; the bet and spin buttons
        // are off while it shows. Back closes it and gives the buttons back; it opens again at its first page.
        [Fact]
        public void TheInfoButtonOpensThePayTableWhosePagesTurnAndBackClosesIt()
        {
            using (GameRun run = new GameRun())
            {
                SpinTests.EnterMachine(run);
                GameConsole_pre console = GameRun.Find("Console").GetComponent<GameConsole_pre>();
                string screen = run.Do("tap PlayTableBox", "wait 2", "screen");
                UnityEngine.Transform view = GameRun.Find("PlayTablePanel").transform;
                Assert.Equal("0123", Pages(screen));
                // Four pages, each with a left, right and end image, make 12.
                Assert.Equal(12, Count(screen, @"Pages/MissionGroup_\d/(Left|Right|End)Img: "));
                Assert.False(console.SpinBox.enabled);
                Assert.Contains("sprite Camera/Console/AddBG: addNot\n", screen);
                PlayTableSon_pre first = GameRun.Find("MissionGroup_0").GetComponent<PlayTableSon_pre>();
                // Pages 0 and 2 share an atlas that page 1 does not, so the two pages repeat.
                Assert.NotSame(first.BGImg.atlas, GameRun.Find("MissionGroup_1").GetComponent<PlayTableSon_pre>().BGImg.atlas);
                Assert.Same(first.BGImg.atlas, GameRun.Find("MissionGroup_2").GetComponent<PlayTableSon_pre>().BGImg.atlas);

                Assert.Equal("012", Pages(run.Do("tap OnClickRight", "wait 1", "screen")));
                // Each turn moves the view 920 across: one page right is -920, two is -1,840.
                Assert.Equal(-920f, view.localPosition.x, 0);
                Assert.Equal("123", Pages(run.Do("tap OnClickRight", "wait 1", "screen")));
                Assert.Equal(-1840f, view.localPosition.x, 0);
                Assert.Equal("012", Pages(run.Do("tap OnClickLeft", "wait 1", "screen")));
                Assert.Equal(-920f, view.localPosition.x, 0);

                screen = run.Do("tap OnClickBackToGame", "wait 2", "screen");
                Assert.Equal("", Pages(screen));
                Assert.Null(GameRun.Find("MissionGroup_BG"));
                Assert.True(console.SpinBox.enabled);
                Assert.Contains("sprite Camera/Console/AddBG: add\n", screen);

                Assert.Equal("0123", Pages(run.Do("tap PlayTableBox", "wait 2", "screen")));
                Assert.Equal("012", Pages(run.Do("tap OnClickRight", "wait 1", "screen")));
                // Tapping the info button while the table shows closes it.
                Assert.Equal("", Pages(run.Do("tap PlayTableBox", "wait 2", "screen")));
            }
        }

        // A machine whose SlotsSet has ShowSpec shows its rule picture on entry, the spin button off until it fades
        // (3 s); where the pack has no PlayTable, the info button is hidden.
        [Fact]
        public void AMachinesRuleShowsOnEntryAndWithoutAPayTableTheInfoButtonIsHidden()
        {
            using (GameRun run = new GameRun(r =>
            {
                // The packs are copied into the run's folder so the delete leaves the shared stubs
                // as they are.
                CopyFolder(Path.Combine(Player.GamePlayer.Root, "stubs", "GameServer", "packs"), Path.Combine(r.Folder, "packs"));
                File.Delete(Path.Combine(r.Folder, "packs", "BeautifulOutlaws", "PlayTable.xml"));
            }))
            {
                SpinTests.EnterMachine(run, "Mission_3", true);
                string screen = run.Do("wait 0.5", "screen");
                Assert.Contains("sprite Camera/alertCamera/ShowSpecRule(Clone)/SpecImg: AllPngWH\n", screen);
                Assert.Contains("sprite Camera/Console/SpinBG: spinNot\n", screen);
                Assert.DoesNotContain("PlayTableBox", screen);
                Assert.Equal("", GameRun.Control.m_DBMgr.m_slotsDB.V_PlayerTable.BG);

                // Six seconds is past the rule's 3 s fade.
                screen = run.Do("wait 6", "screen");
                Assert.Null(GameRun.Find("ShowSpecRule(Clone)"));
                Assert.Contains("sprite Camera/Console/SpinBG: spin\n", screen);
                Assert.DoesNotContain("PlayTableBox", screen);
                Assert.Contains("no active object", run.Do("tap PlayTableBox"));
                Assert.Contains("no active object", run.Do("tap PlayTableBox2"));
            }
        }

        static void CopyFolder(string from, string to)
        {
            // GetDirectories leaves out the root, so the root is created separately for a folder
            // without subfolders. File.Copy does not overwrite, so the target must not hold the
            // files yet.
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dir.Replace(from, to));
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, file.Replace(from, to));
        }
    }
}
