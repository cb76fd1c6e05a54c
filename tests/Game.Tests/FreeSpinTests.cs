using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // Free spins (the award popup, the choice of a package, the wheels, the counter, the end popup) and respins.
    public class FreeSpinTests
    {
        /// <summary>
        /// The machines are named by the mission key each one opens; the tests pass these keys to
        /// Enter.
        /// </summary>
        internal const string FairyCrystal = "Mission_1", FranksteinCash = "Mission_2", GoldenPhoenix = "Mission_8", JadePrincess = "Mission_9", ThreePanda = "Mission_11";

        // From the start into a demo machine whose pack downloads first, past the tutorial; ThreePanda is opened first
        // (it waits for a level the demo player hasn't), FairyCrystal asks for a bet to play with.
        internal static void Enter(GameRun run, string mission)
        {
            SpinTests.EnterMachine(run, mission, true);
            if (mission == FairyCrystal) run.Do("tap ClickBet0", "wait 6");
        }

        /// <summary>
        /// This must be called in a GameRun's prepare action, before Start, so the very first
        /// loading2 reply already carries the change.
        /// </summary>
        internal static void OpenThreePanda(GameRun run)
        {
            foreach (string action in new[] { "loading2", "getSlotDynamicInfo", "getSlotInfo" })
            {
                string path = System.IO.Path.Combine(run.Replies, action + ".xml");
                // $1 keeps the name and index attributes as they are; only io and a change. If the
                // attributes stand in another order, nothing matches, the file stays as it was and
                // no error is raised.
                System.IO.File.WriteAllText(path, Regex.Replace(System.IO.File.ReadAllText(path), "(n=\"ThreePanda\" i=\"11\") io=\"0\" a=\"2\"", "$1 io=\"1\" a=\"1\""));
            }
        }

        /// <summary>
        /// Only lines that begin with "spin " are counted, so a log line for another action that
        /// contains "spin" further in is not.
        /// </summary>
        internal static int Spins(GameRun run) { return Regex.Matches(run.ServerLog.ToString(), @"(^|\n)spin ").Count; }

        // Runs the game on until the server has answered that many spins.
        internal static void WaitSpins(GameRun run, int spins)
        {
            // The wait is at most 600 × 0.1 s = 60 s of game time. Assert.Equal also fails on too
            // many spins, so a spin that should not have been sent is caught.
            for (int i = 0; i < 600 && Spins(run) < spins; i++) run.Do("wait 0.1");
            Assert.Equal(spins, Spins(run));
        }

        // Runs the game on until the screen shows the text (or the object of that name is there), for 30 s at most.
        internal static string WaitFor(GameRun run, string text)
        {
            string screen = "";
            // The wait is at most 300 × 0.1 s = 30 s.
            for (int i = 0; i < 300; i++)
            {
                screen = run.Do("wait 0.1", "screen");
                // Text can be a screen line or an object's name or path. An object that is
                // inactive in the hierarchy is not found.
                if (screen.Contains(text) || GameRun.Find(text) != null) return screen;
            }
            // The last screen goes into the message, to show what was there instead.
            throw new Exception("not shown: " + text + "\n" + screen);
        }

        /// <summary>
        /// This waits like WaitFor but on a regex, for paths whose numeric suffix varies
        /// (LableSlotsIcon_4_\d+). There is no object lookup here.
        /// </summary>
        internal static string WaitMatch(GameRun run, string pattern)
        {
            string screen = "";
            for (int i = 0; i < 300; i++)
            {
                screen = run.Do("wait 0.1", "screen");
                if (Regex.IsMatch(screen, pattern)) return screen;
            }
            throw new Exception("not shown: " + pattern + "\n" + screen);
        }

        static SlotsMachineDB Slots { get { return GameRun.Control.m_DBMgr.m_slotsDB; } }

        /// <summary>
        /// free and newfree of 10 make the popup and both counters read 10. plg 47500 is the gold
        /// shown all through the free spins.
        /// </summary>
        const string Award = "<root><result icons=\"13,2,3,4,13,1,5,4,13,4,3,2,5,1,1\" win=\"0\" line=\"\" special=\"0,13,0_4_8\" plg=\"47500\" free=\"10\" newfree=\"10\"/></root>";
        /// <summary>
        /// The two lines pay 500 + 250 = 750, the total in freerst. free="9" is the number left.
        /// isToCh "3,7" brings up FreeSpinAni3 and FreeSpinAni7.
        /// </summary>
        const string During = "<root><result icons=\"3,5,3,3,5,5,3,5,1,5,3,2,4,6,7\" win=\"750\" line=\"1,5,3,500|2,3,3,250\" special=\"\" plg=\"47500\" free=\"9\" freerst=\"10,750\" isToCh=\"3,7\"/></root>";
        /// <summary>
        /// free="0" ends the run. freerst "10,3050" gives the end popup's 10 FREE SPINS and 3,050.
        /// plg 50550 = 47500 + 3050.
        /// </summary>
        const string End = "<root><result icons=\"3,5,3,3,5,5,3,5,1,5,3,2,4,6,7\" win=\"300\" line=\"2,3,3,300\" special=\"\" plg=\"50550\" free=\"0\" freerst=\"10,3050\"/></root>";

        // A spin that wins free spins shows the popup; they then spin by themselves without a stake, the counter showing
        // spin x of N and the total, the free-spin wilds of @isToCh over the reels, the Spin button re-enabled (in its
        // free-spin look) to skip a win's show; the last one shows the end popup, whose close counts the total in.
        [Fact]
        public void WonFreeSpinsRunWithTheirCounterAndTheEndPopupCountsTheirTotalIn()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", Award)))
            {
                Enter(run, JadePrincess);
                SpinTests.Spin(run, 1);
                string screen = WaitFor(run, "label  Camera/alertCamera/FreeSpinStart/FreeMoreNum: 10\n");
                Assert.Equal(10, Slots.V_FreeSpinNum);
                Assert.Equal(10, Slots.V_FreeSpinAll);

                // This is set before the tap, since closing the popup sends the first free spin at
                // once.
                run.Reply("spin", During);
                screen = run.Do("tap OnClickStart", "wait 0.5", "screen");
                Assert.Null(GameRun.Find("FreeSpinStart"));
                // The gold is unchanged after a free spin, which shows no stake was taken.
                Assert.Contains("label  Camera/Console/GoldNum: $47,500\n", screen);
                Assert.Contains("label  Camera/FreeSpinNum/FreeNumLab: 1\n", screen);
                Assert.Contains("label  Camera/FreeSpinNum/FreeNumAllLab: 10\n", screen);
                WaitSpins(run, 2);
                screen = WaitFor(run, "sprite Camera/Console/SpinBG: spinFree\n");
                Assert.Contains("label  Camera/Console/GoldNum: $47,500\n", screen);
                Assert.NotNull(GameRun.Find("Camera/SlotsAndReward/RewardPanel/FreeSpinAni3"));
                Assert.NotNull(GameRun.Find("Camera/SlotsAndReward/RewardPanel/FreeSpinAni7"));
                Assert.Equal(11, Slots.F_GetIconIntByIndex(3));

                screen = WaitFor(run, "label  Camera/FreeSpinNum/FreeBonusAllLab: 750\n");
                Assert.Contains("label  Camera/FreeSpinNum/FreeNumLab: 2\n", screen);

                // Every spin from here on is answered with End, so the next free spin is the last.
                run.Reply("spin", End);
                screen = WaitFor(run, "label  Camera/alertCamera/FreeSpinEnd/WinGold: 3,050\n");
                Assert.Contains("label  Camera/alertCamera/FreeSpinEnd/FreeTime: 10 FREE SPINS\n", screen);
                // The count is kept to prove that no spin follows the close.
                int spins = Spins(run);

                screen = run.Do("tap OnClickClose", "wait 4", "screen");
                Assert.Null(GameRun.Find("FreeSpinEnd"));
                Assert.Contains("label  Camera/Console/WinNum: $3,050\n", screen);
                Assert.Contains("label  Camera/Console/GoldNum: $50,550\n", screen);
                Assert.Contains("sprite Camera/Console/SpinBG: spin\n", screen);
                Assert.Contains("label  Camera/FreeSpinNum/FreeNumAllLab: 0\n", screen);
                Assert.Null(GameRun.Find("FreeSpinAni3"));
                Assert.Equal(0, Slots.V_FreeSpinNum);
                Assert.Equal(0, Slots.V_FreeSpinBonusAll);
                // Five quiet seconds prove the free spins do not run on into further spins.
                run.Do("wait 5");
                Assert.Equal(spins, Spins(run));
            }
        }

        /// <summary>
        /// Each package reads index_coins_spins, as the labels show: 3_0_20 is package 3, no coins
        /// and 20 free spins. The index is what goes out as selFree.
        /// </summary>
        const string Choice = "<root><result icons=\"13,2,3,4,13,1,5,4,13,4,3,2,5,1,1\" win=\"0\" line=\"\" special=\"0,13,0_4_8\" plg=\"47500\" selfree=\"1_0_8,2_0_12,3_0_20\"/></root>";

        // A reply's @selfree opens the choice of three packages; the one picked sets the free spins and goes out with
        // the next spin as selFree; a later @selfree offers its own three, not the first ones again.
        [Fact]
        public void ThePickedPackageGoesOutWithTheNextSpinAndALaterChoiceOffersItsOwnPackages()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", Choice)))
            {
                Enter(run, FairyCrystal);
                SpinTests.Spin(run, 1);
                string screen = WaitFor(run, "label  Camera/alertCamera/FreeSpinSelect(Clone)/FreeSpinWildObj/FreeSpinWildLab3: 20 FREE SPINS\n");
                Assert.Contains("FreeSpinWildObj/FreeSpinWildLab1: 8 FREE SPINS\n", screen);
                // Nothing is sent before a package is picked.
                Assert.DoesNotContain("selFree=", run.ServerLog.ToString());

                // The spin after the pick is answered with a new offer (4, 5, 6). free="19"
                // freerst="20,0" means 20 picked, one already spent.
                run.Reply("spin", Choice.Replace("1_0_8,2_0_12,3_0_20", "4_0_5,5_0_7,6_0_9").Replace("special=\"0,13,0_4_8\"", "special=\"0,13,0_4_8\" free=\"19\" freerst=\"20,0\""));
                run.Do("tap FreeSpinWildBox3", "wait 0.5");
                Assert.Null(GameRun.Find("FreeSpinWildBox3"));
                // The total is set by the tap itself, before any reply.
                Assert.Equal(20, Slots.V_FreeSpinAll);
                WaitSpins(run, 2);
                Assert.Matches(@"\nspin [^\n]*selFree=3", run.ServerLog.ToString());

                screen = WaitFor(run, "FreeSpinWildObj/FreeSpinWildLab1: 5 FREE SPINS\n");
                Assert.Contains("FreeSpinWildObj/FreeSpinWildLab3: 9 FREE SPINS\n", screen);
                // Only the latest offer's indexes are kept.
                Assert.Equal(new[] { 4, 5, 6 }, Slots.V_NowMission.m_SellectFreeSpinIndexOne);
                run.Reply("spin", During);
                run.Do("tap FreeSpinWildBox1");
                Assert.Equal(5, Slots.V_FreeSpinNum);
                WaitSpins(run, 3);
                Assert.Matches(@"\nspin [^\n]*selFree=4", run.ServerLog.ToString());
            }
        }

        // ThreePanda's packages are coins and free spins: the pick pays its coins at once; the boxes turn their
        // colliders off, so a second pick (the harmless mistake) does nothing.
        [Fact]
        public void APandaPackagePaysItsCoinsAtOnceAndASecondPickIsIgnored()
        {
            // Package 1 is 5,000 coins and 8 spins, and package 3 is no coins and 20 spins.
            using (GameRun run = new GameRun(r => { OpenThreePanda(r); r.Reply("spin", "<root><result icons=\"13,2,3,4,13,1,5,4,13,4,3,2,5,1,1,2,3,4,5,6\" win=\"0\" line=\"\" special=\"0,13,0_4_8\" plg=\"47500\" selfree=\"1_5000_8,2_2500_12,3_0_20\"/></root>"); }))
            {
                Enter(run, ThreePanda);
                SpinTests.Spin(run, 1);
                string screen = WaitFor(run, "FreeSpinPandasObj/PandaLab_backgrpund1: 5,000 coins\\n+\\n8 Free Spins");
                Assert.Contains("FreeSpinPandasObj/PandaLab_backgrpund3: 0 coins\\n+\\n20 Free Spins", screen);

                // plg 52500 = 47500 + package 1's 5,000 coins.
                run.Reply("spin", During.Replace("3,5,3,3,5,5,3,5,1,5,3,2,4,6,7", "3,5,3,3,5,5,3,5,1,5,3,2,4,6,7,1,2,3,4,5").Replace("plg=\"47500\"", "plg=\"52500\""));
                // An accepted tap prints nothing.
                Assert.Equal("", run.Do("tap FreeSpinCoinsBox1"));
                Assert.Equal("tap FreeSpinCoinsBox2: its collider is off, the tap does nothing\n", run.Do("tap FreeSpinCoinsBox2"));
                // The coins are counted in by the tap, before the spin's reply arrives.
                Assert.Equal(52500, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
                run.Do("wait 2");
                Assert.Null(GameRun.Find("FreeSpinCoinsBox1"));
                Assert.Equal(8, Slots.V_FreeSpinAll);
                // The total stays at 52,500, so the coins are not counted a second time.
                Assert.Equal(52500, GameRun.Control.m_DBMgr.m_LvDB.V_GetNowPoint);
                WaitSpins(run, 2);
                Assert.Matches(@"\nspin [^\n]*selFree=1", run.ServerLog.ToString());
            }
        }

        // FairyCrystal's wheel (play 49): its button spins it to the reply's count, then a card of the result board is
        // picked once (the others turn their colliders off), then the free-spin popup.
        [Fact]
        public void TheFreeSpinWheelSpinsOnItsButtonAndItsBoardTakesOnePickBeforeTheFreeSpins()
        {
            using (GameRun run = new GameRun(r => r.Reply("spin", Award.Replace("special=\"0,13,0_4_8\"", "special=\"\" play=\"49:2_5,8,10,12,15_0_10,5,8,12,15\""))))
            {
                Enter(run, FairyCrystal);
                SpinTests.Spin(run, 1);
                string screen = WaitFor(run, "label  Camera/alertCamera/FreeSpinTurn(Clone)/TurntableObj/TurntableList4: 15\n");
                Assert.Contains("label  Camera/alertCamera/FreeSpinTurn(Clone)/TurntableObj/TurntableList9: 15\n", screen);
                Assert.Null(GameRun.Find("TurntableObjReSult"));

                // After 16 s the result board is still not up; it only comes after the wheel has
                // moved out.
                run.Do("tap StartObj", "wait 16");
                Assert.Null(GameRun.Find("TurntableObjReSult"));
                WaitFor(run, "TurntableObjReSult");
                Assert.Null(GameRun.Find("TurntableObj"));
                Assert.Equal("", run.Do("tap Card3"));
                Assert.Equal("tap Card4: its collider is off, the tap does nothing\n", run.Do("tap Card4"));
                // Six seconds after the pick the popup is still absent, so it follows the card's
                // own show.
                run.Do("wait 6");
                Assert.Null(GameRun.Find("FreeSpinStart"));
                WaitFor(run, "label  Camera/alertCamera/FreeSpinStart/FreeMoreNum: 10\n");
                Assert.Null(GameRun.Find("FreeSpinTurn(Clone)"));
                Assert.Equal(10, Slots.V_FreeSpinNum);
            }
        }

        // ThreePanda's wheel (play 37, SlotsSet TurntableType 1): a result of 3 or more is a coin prize, counted in once the
        // wheel has stopped and moved out; less is free spins, whose popup follows the wheel.
        [Fact]
        public void ThePandaWheelPaysItsPrizeOrLeadsToFreeSpins()
        {
            // A result of 3 here means a coin prize: win 5000, plg 52500 = 47500 + 5000.
            string bonus = "<root><result icons=\"9,2,3,4,9,1,5,4,9,4,3,2,5,1,1,2,3,4,5,6\" win=\"5000\" line=\"\" special=\"\" plg=\"52500\" play=\"37:3_5000,10000,20000,50000,100000\"/></root>";
            using (GameRun run = new GameRun(r => { OpenThreePanda(r); r.Reply("spin", bonus); }))
            {
                Enter(run, ThreePanda);
                SpinTests.Spin(run, 1);
                string screen = WaitFor(run, "StartObj");
                Assert.Contains("label  Camera/alertCamera/TurntableScattar(Clone)/TurntableList3: 50,000\n", screen);
                // The Spin button stays disabled while the wheel waits for its tap.
                Assert.Contains("sprite Camera/Console/SpinBG: spinNot\n", screen);

                // The next wheel's result of 1 leads to free spins, 8 of them by free and newfree.
                run.Reply("spin", bonus.Replace("win=\"5000\"", "win=\"0\"").Replace("plg=\"52500\"", "plg=\"50000\" free=\"8\" newfree=\"8\"").Replace("37:3_", "37:1_"));
                run.Do("tap StartObj");
                Assert.Null(GameRun.Find("StartObj"));
                screen = WaitFor(run, "label  Camera/Console/WinNum: $5,000\n");
                Assert.Null(GameRun.Find("TurntableScattar(Clone)"));
                screen = WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
                Assert.Contains("label  Camera/Console/GoldNum: $52,500\n", screen);

                SpinTests.Spin(run, 1);
                WaitFor(run, "StartObj");
                run.Do("tap StartObj");
                WaitFor(run, "label  Camera/alertCamera/FreeSpinStart/FreeMoreNum: 8\n");
                Assert.Null(GameRun.Find("TurntableScattar(Clone)"));
            }
        }

        // A respin reply (play 21 "left_all_icon-p,p") locks its icons and spins again by itself, the bar counting
        // "now/all-1"; when none are left the bar and the locked icons go and the win is counted in.
        [Fact]
        public void ARespinLocksItsIconsAndSpinsAgainAsOftenAsTheReplyGives()
        {
            // This reply means 2 left of 3 in all, with icon 11 locked at positions 2, 6 and 10.
            // The bar reads 1 of 2, that is 3 − 1 = 2.
            const string respin = "<root><result icons=\"3,5,11,3,5,5,11,5,1,5,11,2,4,6,7\" win=\"0\" line=\"\" special=\"\" plg=\"47500\" play=\"21:2_3_11-2,6,10\"/></root>";
            using (GameRun run = new GameRun(r => r.Reply("spin", respin)))
            {
                Enter(run, GoldenPhoenix);
                SpinTests.Spin(run, 0.5);
                WaitSpins(run, 1);
                // The second spin is answered with 1 left.
                run.Reply("spin", respin.Replace("21:2_", "21:1_"));
                string screen = WaitFor(run, "label  Camera/SlotsAndReward/DiamondPlane/RespinBar/RespinNum: 1\n");
                Assert.Contains("label  Camera/SlotsAndReward/DiamondPlane/RespinBar/RespinAll: 2\n", screen);
                // Position 6 is locked, so its wild animation is shown.
                Assert.NotNull(GameRun.Find("Camera/SlotsAndReward/RewardPanel/wildAnim_6"));
                Assert.Equal(2, Slots.V_RespinNum);

                WaitSpins(run, 2);
                // The last reply has 0 left and a fourth lock at position 0. It pays 1500, so plg
                // 49000 = 47500 + 1500.
                run.Reply("spin", "<root><result icons=\"11,5,11,3,5,5,11,5,1,5,11,2,4,6,7\" win=\"1500\" line=\"1,11,3,1500\" special=\"\" plg=\"49000\" play=\"21:0_3_11-0,2,6,10\"/></root>");
                WaitFor(run, "label  Camera/SlotsAndReward/DiamondPlane/RespinBar/RespinNum: 2\n");
                WaitSpins(run, 3);
                screen = WaitFor(run, "label  Camera/Console/WinNum: $1,500\n");
                Assert.Null(GameRun.Find("RespinBar"));
                Assert.Null(GameRun.Find("wildAnim_6"));
                screen = WaitFor(run, "sprite Camera/Console/SpinBG: spin\n");
                Assert.Contains("label  Camera/Console/GoldNum: $49,000\n", screen);
                // The count goes to −1, not 0, once the respins are over.
                Assert.Equal(-1, Slots.V_RespinNum);
                run.Do("wait 5");
                Assert.Equal(3, Spins(run));
            }
        }

        // JadePrincess's respins (SlotsSet ALLTopCollect ReSpinNew, play 59): the "20" icons carry their prize labels,
        // locked while the respins last; a refused spin (a reply of <root></root>) drops the locked ones; the last reply's
        // bonus is paid.
        [Fact]
        public void NewRespinsLabelTheirIconsARefusedSpinDropsTheLockedOnesAndTheLastPays()
        {
            // This reply means 3 left of 3, with prize icons at positions 0 (coin 500), 4 (coin
            // 1000) and 14 (Minor 10000). The Minor label shows 10,000 from the list's first
            // value.
            const string respin = "<root><result icons=\"20,5,3,3,20,5,3,5,1,5,3,2,4,6,20\" win=\"0\" line=\"\" special=\"\" plg=\"47500\" play=\"59:10000,50000,100000_3_3_0-coin-500,4-coin-1000,14-Minor-10000\"/></root>";
            using (GameRun run = new GameRun(r => r.Reply("spin", respin)))
            {
                Enter(run, JadePrincess);
                SpinTests.Spin(run, 0.5);
                WaitSpins(run, 1);
                // The second spin is refused with an empty root.
                run.Reply("spin", "<root></root>");
                string screen = WaitFor(run, "label  Camera/SlotsAndReward/DiamondPlane/ReSpinNewBar/SpinNumObj/SpinNumLab: 3/3\n");
                Assert.Contains("label  Camera/SlotsAndReward/DiamondPlane/ReSpinNewBar/MinorLab: 10,000\n", screen);
                // Positions 0, 4 and 14 show under Row_1, Row_2 and Row_5.
                screen = WaitMatch(run, @"sprite Camera/SlotsAndReward/Reels5x3/Row_5/LableSlotsIcon_4_\d+/IconType: Minor\n");
                Assert.Matches(@"label  Camera/SlotsAndReward/Reels5x3/Row_5/LableSlotsIcon_4_\d+/IconValue: 10,000\n", screen);
                Assert.Matches(@"label  Camera/SlotsAndReward/Reels5x3/Row_1/LableSlotsIcon_0_\d+/IconValue: 500\n", screen);
                Assert.Matches(@"label  Camera/SlotsAndReward/Reels5x3/Row_2/LableSlotsIcon_1_\d+/IconValue: 1,000\n", screen);
                Assert.Equal(3, Slots.V_NowMission.RespinLockPosList.Count);

                WaitSpins(run, 2);
                run.Do("wait 0.5");
                Assert.Empty(Slots.V_NowMission.RespinLockPosList);
                Assert.DoesNotContain("IconValue", run.Screen());

                // The last reply has 0 left, no prize icons and a bonus of 12300, so plg 59800 =
                // 47500 + 12300.
                run.Reply("spin", respin.Replace("_3_3_0-coin-500,4-coin-1000,14-Minor-10000", "_0_3__12300").Replace("win=\"0\"", "win=\"12300\"").Replace("plg=\"47500\"", "plg=\"59800\""));
                WaitSpins(run, 3);
                WaitFor(run, "label  Camera/Console/WinNum: $12,300\n");
                screen = WaitFor(run, "label  Camera/Console/GoldNum: $59,800\n");
                Assert.Contains("sprite Camera/Console/SpinBG: spin\n", screen);
                Assert.DoesNotContain("SpinNumLab", screen);
                run.Do("wait 5");
                Assert.Equal(3, Spins(run));
            }
        }
    }
}
