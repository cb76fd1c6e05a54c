using Xunit;

namespace Game.Tests
{
    public class CollectMissionTests
    {
        /// <summary>
        /// Every row of the box sits under ListRoot as RankBox_&lt;index&gt;, so each path below is
        /// this prefix plus a row's name.
        /// </summary>
        const string Box = "Camera/alertCamera/CollectMission(Clone)/All/ListRoot/";

        // The job from the start: the top bar's box button opens the collect-mission box (box): a row a level with its
        // collected icons and bonuses; a row with its five icons is claimable, one short of them is grey and its button
        // takes no tap; the claim (collectBox) adds the level's bonus and asks the box again, which shows the row claimed.
        // A box reply with no level closes the box (the harmless mistake).
        [Fact]
        public void TheBoxButtonOpensTheCollectBoxAndAClaimAddsTheLevelsBonus()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8", "tap OnClickBaoXiang", "wait 1");
                Assert.Single(Social.Posts(run, "box"));
                string screen = run.Screen();
                // Row 0 shows its fifth icon (CollectListSprite4, counted from 0), so it holds all
                // five and is claimable.
                Assert.Contains(Box + "RankBox_0/CollectListSprite4: CollectIcon5", screen);
                Assert.Contains(Box + "RankBox_0/CollectListLab4: 500", screen);
                Assert.Contains(Box + "RankBox_0/CollectBonus: 5,000", screen);
                Assert.Contains(Box + "RankBox_0/CollectSprite: collect", screen);
                Assert.Contains(Box + "RankBox_1/CollectListSprite1: CollectIcon2", screen);
                // Row 1 lists only its two collected icons, so no third sprite is made at all, not
                // even an empty one.
                Assert.DoesNotContain(Box + "RankBox_1/CollectListSprite2", screen);
                Assert.Contains(Box + "RankBox_1/CollectSprite: collectHui", screen);
                // The grey row's button has its collider off, so the tap does nothing and no
                // collectBox is posted.
                Assert.Contains("its collider is off", run.Do("tap " + Box + "RankBox_1/CollectBox"));
                Assert.Empty(Social.Posts(run, "collectBox"));

                LevelDB lv = GameRun.Control.m_DBMgr.m_LvDB;
                long coins = lv.V_GetNowPoint;
                // The edit comes before the claim because the claim asks the box again, and that
                // reply has to show level 1 as collected.
                run.Edit("box", "<level id=\"1\" iscollect=\"0\"", "<level id=\"1\" iscollect=\"1\"");
                run.Do("tap " + Box + "RankBox_0/CollectBox", "wait 1");
                Assert.Contains("level=1 ", Assert.Single(Social.Posts(run, "collectBox")));
                // The coins grow by exactly row 0's CollectBonus (5,000).
                Assert.Equal(coins + 5000, lv.V_GetNowPoint);
                // The rows are cleared at once on the claim and are only built again from the next
                // box reply.
                Assert.Null(GameRun.Find(Box + "RankBox_0"));
                run.Do("wait 3");
                // Three seconds after the claim the box is asked a second time.
                Assert.Equal(2, Social.Posts(run, "box").Length);
                Assert.Contains(Box + "RankBox_0/CollectSprite: collected", run.Screen());

                // A box reply with icons but no level element is the harmless mistake.
                run.Reply("box", "<root><icons><icon id=\"CollectIcon1\" bonus=\"100\"/></icons></root>");
                // Closing and opening the box again posts a third box request, and that request
                // gets the reply without a level.
                run.Do("tap OnClickClose", "wait 1", "tap OnClickBaoXiang", "wait 1");
                Assert.Equal(3, Social.Posts(run, "box").Length);
                // A reply with no level closes the box instead of showing an empty list.
                Assert.Null(GameRun.Find("CollectMission(Clone)"));
                // The mistake throws nothing.
                Assert.Equal(0, UnityEngine.Engine.ExceptionCount);
            }
        }

        // A spin whose reply drops a collect item (@dropBox "<sprite>_<0|1>") shows it before the win; its collect shows
        // the last step and closes after 3 s, and a spin without a drop shows none.
        [Fact]
        public void ASpinsDroppedItemShowsAndItsCollectClosesIt()
        {
            // Every spin reply gets the drop from the start; "_0" is the flag half of
            // "<sprite>_<0|1>".
            using (GameRun run = new GameRun(r => r.Edit("spin", "<result ", "<result dropBox=\"CollectIcon3_0\" ")))
            {
                run.Do("wait 8");
                Social.Enter(run);
                Social.Spin(run);
                Assert.Contains("Camera/alertCamera/AddCollectMis(Clone)/MySprite1: CollectIcon3", run.Screen());
                // V_DropName keeps only the sprite part, without the "_0".
                Assert.Equal("CollectIcon3", GameRun.Control.m_DBMgr.m_slotsDB.V_DropName);

                // One second into the collect, the popup shows its last step (Third) and no longer
                // shows its first.
                run.Do("tap OnStartCollect", "tap OnClickCollect", "wait 1");
                Assert.Null(GameRun.Find("First"));
                Assert.NotNull(GameRun.Find("Third"));
                // The popup closes three seconds after the collect.
                run.Do("wait 3");
                Assert.Null(GameRun.Find("AddCollectMis(Clone)"));

                // The edit takes out the attribute with its trailing space, which exactly undoes
                // the edit made at the start.
                run.Edit("spin", "dropBox=\"CollectIcon3_0\" ", "");
                Social.Spin(run);
                Assert.Null(GameRun.Find("AddCollectMis(Clone)"));
                // A spin without a drop clears V_DropName to empty rather than keeping the last
                // sprite.
                Assert.Equal(string.Empty, GameRun.Control.m_DBMgr.m_slotsDB.V_DropName);
            }
        }

        // Each machine's collect progress comes with the machine list (s@pl "type:data;..."): the collected wilds and their
        // bets (62, 63), the jackpot icons and bonuses (65), the top bar's all/now/reward (57), the genie's now/full (41)
        // and the raw sprite data (54).
        [Fact]
        public void TheMachineListCarriesEachMachinesCollectProgress()
        {
            const string Panda = "res=\"ThreePanda.assetbundle\" si=\"ThreePanda.png\"";
            // Worked example: 63 "2,3_100,200" gives surplus [2,3] and bets [100,200]; 65
            // "1|2_10,20" gives jackpots [1,2] split on '|' and bonuses [10,20]; 57 "100_40_5"
            // gives all 100, now 40 and reward 5; 41 "3_10" gives now 3 and full 10.
            const string Pl = " pl=\"63:2,3_100,200;65:1|2_10,20;57:100_40_5;41:3_10\"";
            using (GameRun run = new GameRun(r =>
            {
                // Both the login and the dynamic info carry the same pl, so the result is the same
                // whichever reply is read last.
                r.Edit("loading2", Panda, Panda + Pl);
                r.Edit("getSlotDynamicInfo", Panda, Panda + Pl);
            }))
            {
                run.Do("wait 8");
                MissionDB missions = GameRun.Control.m_DBMgr.m_MissionDB;

                // The other machines keep what the shipped replies give them; their arrays have
                // five entries.
                MissionDB.MissionInfo jungle = missions.F_GetChapterInfoByName("JungleWildII");
                Assert.Equal(new[] { "0", "1", "0", "0", "0" }, jungle.CollectWildPos);
                Assert.Equal(new[] { "0", "0", "0", "0", "0" }, jungle.CollectWildBet);
                Assert.Equal("3", missions.F_GetChapterInfoByName("FairyCrystal").CollectSprite9);

                MissionDB.MissionInfo panda = missions.F_GetChapterInfoByName("ThreePanda");
                // For this machine, type 63 fills CollectWildSurplusNum and CollectWildBet.
                Assert.Equal(new[] { "2", "3" }, panda.CollectWildSurplusNum);
                Assert.Equal(new[] { "100", "200" }, panda.CollectWildBet);
                Assert.Equal(new[] { "1", "2" }, panda.CollectIconJackPot);
                Assert.Equal(new[] { "10", "20" }, panda.CollectIconBonus);
                Assert.Equal(100f, panda.AllTopCollectNum);
                Assert.Equal(40f, panda.NowTopCollectNum);
                Assert.Equal(5, panda.RewardTopCollectNum);
                Assert.Equal(3, panda.IconNowNum);
                Assert.Equal(10, panda.IconFullNum);
            }
        }
    }
}
