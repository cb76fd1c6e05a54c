using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 12: free coins and daily bonuses, from the lobby as the player collects them.
    public class FreeCoinsTests
    {
        static LevelDB LvDB { get { return GameRun.Control.m_DBMgr.m_LvDB; } }

        static string Example(string name)
        {
            return File.ReadAllText(Path.Combine(Player.GamePlayer.Root, "stubs", "GameServer", "replies", "examples", name + ".xml"));
        }

        // A player past the tutorial (the login's guide switch), so the lobby shows its daily popups.
        static void PastTheTutorial(GameRun run)
        {
            run.Edit("loading2", "theme=\"0\"", "theme=\"0\" guide=\"1\"");
        }

        [Fact]
        public void TheHourlyBonusAddsTheClaimedCoins()
        {
            using (GameRun run = new GameRun(PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap CollectBox", "wait 4", "screen");

                Assert.Matches("getSlotClaim (isnew=1 stu=1|stu=1 isnew=1) -> replies/getSlotClaim.xml", run.ServerLog.ToString());
                Assert.Equal(before + 1000, LvDB.V_GetNowPoint);
                Assert.Contains("label  Camera/CollectBox/ContionNum: Next collect in 00:59:5", screen);
                Assert.Contains("sprite Camera/CollectBox/Collect: NotCollect", screen);
            }
        }

        // The harmless mistake: a claim answered with stu="1" and no bonus shows GameSysErr 30004 and adds nothing;
        // a claim answered without playerclaim adds nothing either; both give the box back to the player.
        [Fact]
        public void AClaimWithoutBonusShowsTheErrorAndAddsNothing()
        {
            using (GameRun run = new GameRun(r => { PastTheTutorial(r); r.Reply("getSlotClaim", Example("getSlotClaim-nobonus")); }))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap CollectBox", "wait 1", "screen");

                Assert.Contains("GameSysErr(Clone)/InfoLab: This bonus could not be collected.", screen);
                Assert.Equal(before, LvDB.V_GetNowPoint);
                Assert.True(GameRun.Find("Camera/CollectBox").GetComponent<BoxCollider>().enabled);

                run.Reply("getSlotClaim", "<root></root>");
                run.Do("tap OnClickClose", "wait 1", "tap CollectBox", "wait 1");

                Assert.Equal(2, Regex.Matches(run.ServerLog.ToString(), "^getSlotClaim ", RegexOptions.Multiline).Count);
                Assert.Equal(before, LvDB.V_GetNowPoint);
                Assert.True(GameRun.Find("Camera/CollectBox").GetComponent<BoxCollider>().enabled);
                Assert.Contains("sprite Camera/CollectBox/Collect: collect", run.Screen());
            }
        }

        // The full box opens the Mega wheel on the claim's wheel values; its spin stops on the claimed bonus, whose
        // collect adds bonus x VIP; the paid wheel's purchase is unpaid, so it closes with nothing more.
        [Fact]
        public void TheFullBoxSpinsTheMegaWheel()
        {
            using (GameRun run = new GameRun(r =>
            {
                PastTheTutorial(r);
                r.Reply("getSlotDynamicInfo", Example("getSlotDynamicInfo-megawheel"));
                r.Reply("getSlotClaim", Example("getSlotClaim-megawheel"));
            }))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap CollectBox", "wait 1", "screen");
                Assert.Contains("DayBonusNew(Clone)/TurntableList14: 50,000", screen);

                screen = run.Do("tap OnClickSpin", "wait 16", "screen");
                Assert.Contains("DayBonusNew(Clone)/BonusText: 2,000", screen);
                Assert.Contains("DayBonusNew(Clone)/AllBonusText: 3,000", screen);
                // the wheel stops on megagold[1] == bonus: 3600 + 360 - 1*24 degrees
                Assert.Equal(3600f + 360f - 24f, GameRun.Find("DayBonusNew(Clone)").GetComponent<DayBonusNew_pre>().m_dRotateAngle);

                run.Do("tap OnClickCollect", "wait 4");
                Assert.Equal(before + 3000, LvDB.V_GetNowPoint);
                Assert.Contains("DayBonusNew(Clone)/Price2B: Only $2.99", run.Screen());

                run.Do("tap OnClick299", "wait 2");
                Assert.Contains("getMegaSpinPay", run.ServerLog.ToString());
                Assert.Matches(@"getMegaSpinPay .*status=1", run.ServerLog.ToString());
                Assert.Null(GameRun.Find("DayBonusNew(Clone)"));
                Assert.Equal(before + 3000, LvDB.V_GetNowPoint);
            }
        }
    }
}
