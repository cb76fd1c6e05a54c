using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // The wild and symbol features that a machine's SlotsSet turns on and a spin reply asks for.
    public class WildFeatureTests
    {
        static SlotsMachineDB Slots { get { return GameRun.Control.m_DBMgr.m_slotsDB; } }

        // Spins on the reply and runs the game on until the spin button is back and the coins show the reply's balance.
        static string SpinOn(GameRun run, string reply, string gold)
        {
            run.Reply("spin", reply);
            // Counting spins before the spin lets the wait stop at exactly one more.
            int spins = FreeSpinTests.Spins(run);
            SpinTests.Spin(run, 0.5);
            FreeSpinTests.WaitSpins(run, spins + 1);
            string screen = FreeSpinTests.WaitFor(run, "label  Camera/Console/GoldNum: " + gold + "\n");
            // The coins can reach the reply's balance before the spin button is back, so the wait
            // goes on only when the screen lacks the button.
            return screen.Contains("sprite Camera/Console/SpinBG: spin\n") ? screen : FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
        }

        static string Result(string icons, string rest, long win = 1500)
        {
            // The balance is 47,500 plus the win: the default 1,500 gives 49,000, 3,000 gives
            // 50,500 and 0 leaves 47,500. A win of 0 gets an empty line.
            return "<root><result icons=\"" + icons + "\" win=\"" + win + "\" line=\"" + (win > 0 ? "1,11,3," + win : "") + "\" special=\"\" plg=\"" + (47500 + win) + "\" " + rest + "/></root>";
        }

        const string Icons15 = "3,5,3,3,5,5,3,5,1,5,3,2,4,6,7", Icons20 = "3,5,3,3,5,11,3,5,1,5,3,2,4,6,7,1,2,3,4,5";

        // FairyCrystal (SlotsSet ChangeWild): the cells of @isWildCh, @collectWildCh and play 55 get their wild
        // animation and turn wild before the win is counted in; with WildCircleAnim, the circles turning over its wilds
        // stop on the multipliers of @wildMul70.
        [Fact]
        public void ChangedCellsTurnWildBeforeTheWinIsCountedIn()
        {
            using (GameRun run = new GameRun())
            {
                FreeSpinTests.Enter(run, FreeSpinTests.FairyCrystal);
                SpinOn(run, Result(Icons15, "isWildCh=\"3\" collectWildCh=\"5\" play=\"55:7,8_1\""), "$49,000");
                // Cells 3, 5, 7 and 8 come from isWildCh, collectWildCh and play 55's 7,8. Cell 4
                // is in none of them, so it gets no animation.
                foreach (int cell in new[] { 3, 5, 7, 8 }) Assert.NotNull(GameRun.Find("Camera/SlotsAndReward/RewardPanel/wildAnim_" + cell));
                Assert.Null(GameRun.Find("wildAnim_4"));
                Assert.Equal(1500, Slots.V_LastWin);

                // Cells 1 and 6 hold icon 11, and wildMul70's 1_2 and 6_3 give their circles x2
                // and x3. The win of 3,000 lifts the coins to 50,500.
                string screen = SpinOn(run, Result("3,11,3,3,5,5,11,5,1,5,3,2,4,6,7", "wildMul70=\"1_2,6_3\"", 3000), "$50,500");
                Assert.Contains("label  Camera/SlotsAndReward/Reels5x3/Row_1/rowImg_0/GameWildCircle(Clone)/MarkLab: x2\n", screen);
                Assert.Contains("label  Camera/SlotsAndReward/Reels5x3/Row_3/rowImg_2/GameWildCircle(Clone)/MarkLab: x3\n", screen);
                // The earlier spin's wild animations do not outlast this spin.
                Assert.Null(GameRun.Find("wildAnim_3"));
            }
        }

        // Play 76 opens the pick of one of three: a lock covers the boxes for 2.5 s and again after the pick, so a
        // second pick (the harmless mistake) is taken by the lock; the picked box shows the reply's first icon, then the
        // others, and the popup closes by itself.
        [Fact]
        public void TheScatterPickTakesOnePickAndTheLockTakesTheSecond()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", Result(Icons15, "play=\"76:13,5,9\"", 0))))
            {
                FreeSpinTests.Enter(run, FreeSpinTests.FairyCrystal);
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitFor(run, "SelectBox1");
                // The first tap falls within the lock's 2.5 s and is taken by it.
                Assert.Equal("tap SelectBox1: Camera/alertCamera/TwoScatterSelect(Clone)/UILock lies over it and takes the tap\n", run.Do("tap SelectBox1"));
                run.Do("wait 2.5");
                // An empty answer means the tap reached the box.
                Assert.Equal("", run.Do("tap SelectBox1"));
                string screen = run.Do("wait 0.5", "screen");
                // The picked box, SelectBox1, shows play 76's first icon, 13. Box 0 is not shown
                // yet.
                Assert.Contains("sprite Camera/alertCamera/TwoScatterSelect(Clone)/IconSprite1: 13\n", screen);
                Assert.DoesNotContain("IconSprite0", screen);
                Assert.Equal("tap SelectBox2: Camera/alertCamera/TwoScatterSelect(Clone)/UILock lies over it and takes the tap\n", run.Do("tap SelectBox2"));

                screen = run.Do("wait 2", "screen");
                // The remaining icons, 5 and 9, go to the unpicked boxes 0 and 2.
                Assert.Contains("sprite Camera/alertCamera/TwoScatterSelect(Clone)/IconSprite0: 5\n", screen);
                Assert.Contains("sprite Camera/alertCamera/TwoScatterSelect(Clone)/IconSprite2: 9\n", screen);
                screen = FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
                Assert.Null(GameRun.Find("TwoScatterSelect(Clone)"));
                // The picked icons are cleared once the popup closes.
                Assert.Empty(Slots.ScatterSelectIcon);
            }
        }

        // FairyCrystal (SlotsSet SpeedUp, ScattarExtra): scatters on the first two reels make the later ones spin longer
        // under the anticipation effect; play 46 labels its scatters with their values.
        [Fact]
        public void ScattersOnTheFirstReelsBringTheAnticipationAndTheirLabels()
        {
            // Icon 13 sits on cells 0 and 3, and play 46 gives them the values 100 and 200.
            using (GameRun run = new GameRun(r => r.Reply("spin", Result("13,5,3,13,5,5,3,5,1,5,3,2,4,6,7", "play=\"46:0,3_100,200\"", 0))))
            {
                FreeSpinTests.Enter(run, FreeSpinTests.FairyCrystal);
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitSpins(run, 1);
                // The extra labels appear first, then the longer spin of the later reels.
                FreeSpinTests.WaitMatch(run, "GameScattarExtra");
                FreeSpinTests.WaitFor(run, "speedUp2");
                string screen = FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
                Assert.Contains("label  Camera/SlotsAndReward/Reels5x3/Row_1/rowImg_0/GameScattarExtra(Clone)/ExtraLab: 100\n", screen);
                Assert.Contains("label  Camera/SlotsAndReward/Reels5x3/Row_2/rowImg_1/GameScattarExtra(Clone)/ExtraLab: 200\n", screen);
            }
        }

        // ThreePanda's conversions, one spin each: the compass (play 19), N to N (play 23), the reveal (@isReveal), the
        // two birds (play 51, SlotsSet FlyWildRank 2) and the wild prop (@props 1001, whose reel icons flicker until its
        // cells stay wild) turn their cells wild, or into the revealed icon, before the win is counted in; the dice wilds
        // (play 32) play over their cells.
        [Fact]
        public void ThePandaConversionsTurnTheirCellsWild()
        {
            using (GameRun run = new GameRun(r => FreeSpinTests.OpenThreePanda(r)))
            {
                FreeSpinTests.Enter(run, FreeSpinTests.ThreePanda);
                SpinOn(run, Result(Icons20, "play=\"19:5_4_9,13\""), "$49,000");
                // Play 19 turns cells 9 and 13 (icons 5 and 6) into 11. Cell 10 keeps its 3.
                Assert.Equal(new[] { 11, 11 }, new[] { Slots.F_GetIconIntByIndex(9), Slots.F_GetIconIntByIndex(13) });
                Assert.Equal(3, Slots.F_GetIconIntByIndex(10));

                SpinOn(run, Result(Icons20, "play=\"23:5_2,14\""), "$49,000");
                Assert.Equal(new[] { 11, 11 }, new[] { Slots.F_GetIconIntByIndex(2), Slots.F_GetIconIntByIndex(14) });

                // isReveal turns cells 2 and 6 into the revealed 9, not into wild.
                SpinOn(run, Result(Icons20, "isReveal=\"2,6_9\""), "$49,000");
                Assert.Equal(new[] { 9, 9 }, new[] { Slots.F_GetIconIntByIndex(2), Slots.F_GetIconIntByIndex(6) });

                run.Reply("spin", Result(Icons20, "play=\"32:0,9_11\""));
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitFor(run, "sprite Camera/SlotsAndReward/RewardPanel/IconWild/IconWildSon/WildSpr: 01\n");
                FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");

                SpinOn(run, Result(Icons20, "play=\"51:1,3\""), "$49,000");
                // With four cells to a reel, play 51's reels 1 and 3 are cells 4 to 7 and 12 to
                // 15. Cell 0, on reel 0, keeps its 3.
                Assert.Equal("11,11,11,11", string.Join(",", new[] { 4, 5, 6, 7 }.Select(Slots.F_GetIconIntByIndex)));
                Assert.Equal("11,11,11,11", string.Join(",", new[] { 12, 13, 14, 15 }.Select(Slots.F_GetIconIntByIndex)));
                Assert.Equal(3, Slots.F_GetIconIntByIndex(0));

                SpinOn(run, Result(Icons20, "props=\"1001:3,7\""), "$49,000");
                // Props 1001 names cells 3 and 7, the last cells of reels 0 and 1. Each reel keeps
                // its first three icons and ends in the wild.
                Assert.Equal("3,5,3,Wild5_4", SpinTests.Reel(0));
                Assert.Equal("5,11,3,Wild5_4", SpinTests.Reel(1));
                Assert.Null(GameRun.Find("WildProp"));
            }
        }

        // FranksteinCash (SlotsSet LockWild, FreeSpinBigWild 1, FreeSpinRetrigger): in its free spins a reel is one big
        // wild, the wilds and icons of @isLock and @iconLock stay on their cells, scatters adding spins (play 40) show
        // "+N"; the free spins' end takes them all away.
        [Fact]
        public void LockedWildsStayForTheFreeSpinsAndGoWithTheirEnd()
        {
            // Three 13s on cells 0, 5 and 10 start ten free spins.
            const string award = "<root><result icons=\"13,2,3,4,5,13,1,5,4,3,13,4,3,2,5,1,1,2,3,4\" win=\"0\" line=\"\" special=\"0,13,0_5_10\" plg=\"47500\" free=\"10\" newfree=\"10\"/></root>";
            using (GameRun run = new GameRun(r => r.Reply("spin", award)))
            {
                FreeSpinTests.Enter(run, FreeSpinTests.FranksteinCash);
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitSpins(run, 1);
                // The first free spin's reply is queued before the award's popup. Its wilds on
                // cells 4 and 7 and cell 9's icon stay locked.
                run.Reply("spin", "<root><result icons=\"3,5,3,3,11,5,3,11,1,5,3,2,4,6,7,1,2,3,4,5\" win=\"750\" line=\"1,5,3,750\" special=\"\" plg=\"47500\" free=\"9\" freerst=\"10,750\" isLock=\"4,7\" iconLock=\"9\"/></root>");
                FreeSpinTests.WaitFor(run, "label  Camera/alertCamera/FreeSpinStart/RestingerNum: 10\n");
                FreeSpinTests.WaitSpins(run, 2);
                // Cell 9 holds icon 5, the icon its lock keeps.
                FreeSpinTests.WaitFor(run, "sprite Camera/SlotsAndReward/RewardPanel/IconAnim_9/MySprite: 5\n");
                string screen = FreeSpinTests.WaitFor(run, "sprite Camera/SlotsAndReward/RewardPanel/wildAnim_4/WildSpr: 01\n");
                Assert.Contains("sprite Camera/SlotsAndReward/RewardPanel/wildAnim_7/WildSpr: 01\n", screen);
                Assert.Contains("sprite Camera/SlotsAndReward/RewardPanel/GameBigRankWildAnim(Clone)/WildSpr: 01\n", screen);

                // Play 40 adds 3 spins, so 10 + 3 = 13, as V_FreeSpinAll and the later total show.
                run.Reply("spin", "<root><result icons=\"13,2,3,4,5,13,1,5,4,3,13,4,3,2,5,1,1,2,3,4\" win=\"0\" line=\"\" special=\"\" plg=\"47500\" free=\"11\" newfree=\"3\" freerst=\"13,750\" play=\"40:0,5,10_3\"/></root>");
                FreeSpinTests.WaitSpins(run, 3);
                screen = FreeSpinTests.WaitFor(run, "label  Camera/alertCamera/FreeSpinStart/IconAdnimEffLab: +3\n");
                // There is one wild sprite for each of play 40's three cells.
                Assert.Equal(3, Regex.Matches(screen, @"sprite Camera/SlotsAndReward/IconWildSon/WildSpr: 01\n").Count);
                // The locked wild on cell 4 outlasts the retrigger.
                Assert.NotNull(GameRun.Find("wildAnim_4"));
                Assert.Equal(13, Slots.V_FreeSpinAll);

                // This is the last free spin: 750 + 300 = 1,050 in total, and 47,500 + 1,050 =
                // 48,550.
                run.Reply("spin", "<root><result icons=\"3,5,3,3,5,5,3,5,1,5,3,2,4,6,7,1,2,3,4,5\" win=\"300\" line=\"2,3,3,300\" special=\"\" plg=\"48550\" free=\"0\" freerst=\"13,1050\"/></root>");
                FreeSpinTests.WaitFor(run, "label  Camera/FreeSpinNum/FreeNumAllLab: 13\n");
                FreeSpinTests.WaitFor(run, "label  Camera/alertCamera/FreeSpinEnd/WinGold: 1,050\n");
                Assert.Null(GameRun.Find("wildAnim_4"));
                Assert.Null(GameRun.Find("IconAnim_9"));
                run.Do("tap OnClickClose", "wait 3");
                // The big wild leaves only once the end popup is closed.
                Assert.Null(GameRun.Find("GameBigRankWildAnim(Clone)"));
            }
        }

        // FranksteinCash (SlotsSet BigRankWild 0, StandWild): play 35 sweeps a whole reel wild, @isExpWild stands a wild
        // up its reel, before the win is counted in.
        [Fact]
        public void BigAndExpandingWildsPlayBeforeTheWin()
        {
            using (GameRun run = new GameRun())
            {
                FreeSpinTests.Enter(run, FreeSpinTests.FranksteinCash);
                // No cell holds 11 before play 35 sweeps its reel wild.
                run.Reply("spin", Result(Icons20.Replace(",11,", ",5,"), "play=\"35:4,5,6,7_11\""));
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitFor(run, "sprite Camera/SlotsAndReward/RewardPanel/BigRankWild/BigRankWildSon/WildSpr: 01\n");
                FreeSpinTests.WaitFor(run, "label  Camera/Console/GoldNum: $49,000\n");

                run.Reply("spin", Result(Icons20, "isExpWild=\"5\" ExpwildMul=\"2\"", 3000));
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitFor(run, "StandWild_5");
                FreeSpinTests.WaitFor(run, "label  Camera/Console/GoldNum: $50,500\n");
                // The standing wild's position is cleared after the spin.
                Assert.Equal("", Slots.V_StandWildPos);
            }
        }

        // JadePrincess's cash and big-icon features, one spin each: the hot symbol's bar (play 20) counts down and pays
        // over its cells, the position bonus (play 31, SlotsSet PositionBonus) pays each marked cell its share, a 2x2
        // block (@isSymbol) gets its frame and a block's big picture (@isCombi, video 1) plays for its 4 s, each before the
        // spin button is back.
        [Fact]
        public void CashAndBigIconFeaturesPlayAndPayBeforeTheSpinButtonIsBack()
        {
            using (GameRun run = new GameRun())
            {
                FreeSpinTests.Enter(run, FreeSpinTests.JadePrincess);
                // The bar's 120 shows as 02:00, and its icon 9 as the sprite.
                run.Reply("spin", Result(Icons15, "play=\"20:120_9_0.5_3,11_250\""));
                SpinTests.Spin(run, 0.5);
                string screen = FreeSpinTests.WaitFor(run, "label  Camera/SlotsAndReward/HotSymbol/SymbolLab: 02:00\n");
                Assert.Contains("label  Camera/SlotsAndReward/HotSymbol/SymbolLabPer: $1,250\n", screen);
                Assert.Contains("sprite Camera/SlotsAndReward/HotSymbol/SymbolSpr: 9\n", screen);
                FreeSpinTests.WaitFor(run, "label  Camera/SlotsAndReward/RewardPanel/HotSymbol/HotSymbolSon/SymbolLabPer: $1,250\n");
                screen = FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
                // By the time the spin button is back, the count has gone down to between 01:40
                // and 01:59.
                Assert.Matches(@"SymbolLab: 01:[45]\d\n", screen);

                // The line is emptied so the 500 comes only from the position bonus: 250 on each
                // of cells 4 and 10, giving 47,500 + 500 = 48,000.
                run.Reply("spin", Result(Icons15, "play=\"31:4,10_500\"", 500).Replace("line=\"1,11,3,500\"", "line=\"\""));
                SpinTests.Spin(run, 0.5);
                screen = FreeSpinTests.WaitFor(run, "label  Camera/SlotsAndReward/RewardPanel/PositionBonus/GameLabel(Clone): $250\n");
                Assert.Equal(2, Regex.Matches(screen, @"label  Camera/SlotsAndReward/RewardPanel/PositionBonus/GameLabel\(Clone\): \$250\n").Count);
                FreeSpinTests.WaitFor(run, "label  Camera/Console/GoldNum: $48,000\n");
                FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");

                // The 5s on cells 0, 1, 3 and 4 make the block that gets the X2Pre frame.
                run.Reply("spin", Result("5,5,3,5,5,5,3,5,1,5,3,2,4,6,7", "isSymbol=\"2_0\""));
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitFor(run, "Camera/SlotsAndReward/RewardPanel/block/X2Pre");
                FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");

                run.Reply("spin", Result("5,5,5,5,5,5,5,5,5,5,3,2,4,6,7", "isCombi=\"1_3_3_0_0_5\""));
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitFor(run, "BigIconAnim");
                // Two seconds into the 4 s picture, the spin button must still be off.
                run.Do("wait 2");
                Assert.Contains("sprite Camera/Console/SpinBG: spinNot\n", run.Screen());
                FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
                // The big-icon state goes back to 0 after the spin.
                Assert.Equal(0, (int)Slots.V_BigIconAdminType);
            }
        }

        // GoldenPhoenix's egg bonus (SlotsSet Alight Phoenix, a bonus win line): "speacial" gives the picks; its start
        // button lets the eggs fall; each pick counts its value; once the picks are used up a lock covers the eggs, so an
        // extra pick is taken by it, and the total is counted into the coins.
        [Fact]
        public void TheEggBonusCountsItsPicksAndTheLockTakesAnExtraOne()
        {
            using (GameRun run = new GameRun(r =>
            {
                // Three 12s on cells 0, 4 and 8, with game 1, start the egg bonus.
                r.Reply("spin", "<root><result icons=\"12,5,3,3,12,5,3,5,12,5,3,2,4,6,7\" win=\"0\" line=\"\" special=\"0,12,0_4_8\" plg=\"47500\" game=\"1\"/></root>");
                // The five picks add up to the win: 100 + 200 + 50 + 300 + 10 = 660.
                r.Reply("speacial", "<result num=\"100,200,50,300,10\" numFlag=\"5\" win=\"660\"/>");
            }))
            {
                FreeSpinTests.Enter(run, FreeSpinTests.GoldenPhoenix);
                SpinTests.Spin(run, 0.5);
                FreeSpinTests.WaitFor(run, "label  Camera/SlotsAndReward/DiamondPlane/AlightBar/AlightBonus/NumberLabel: 5\n");
                Assert.Matches(@"speacial [^\n]*sid=1009", run.ServerLog.ToString());
                // Six seconds for the bonus to open, then three for the eggs to fall after
                // StartButton.
                run.Do("wait 6", "tap StartButton", "wait 3");
                // Each of the five picks must be taken, 1.2 s apart.
                for (int pick = 0; pick < 5; pick++) Assert.Equal("", run.Do("tap button", "wait 1.2"));
                string screen = run.Do("screen");
                Assert.Contains("label  Camera/SlotsAndReward/DiamondPlane/AlightBar/AlightBonus/WinLabel: 660\n", screen);
                Assert.Contains("label  Camera/SlotsAndReward/DiamondPlane/AlightBar/AlightBonus/NumberLabel: 0\n", screen);
                // With the picks used up, a sixth tap is taken by LockUI.
                Assert.Matches("tap button: Camera/SlotsAndReward/DiamondPlane/AlightBar/AlightBonus/LockUI lies over it and takes the tap\n", run.Do("tap button"));

                screen = FreeSpinTests.WaitFor(run, "label  Camera/Console/MoveGoldNum: +660\n");
                Assert.Null(GameRun.Find("AlightBonus"));
                FreeSpinTests.WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
            }
        }
    }
}
