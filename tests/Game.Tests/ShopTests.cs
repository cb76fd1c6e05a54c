using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Job 13: the shop and purchases. The billing stand-in answers unpaid; a test may set it paid to see the verify path.
    public class ShopTests : IDisposable
    {
        static LevelDB LvDB { get { return GameRun.Control.m_DBMgr.m_LvDB; } }
        static SettingDB Settings { get { return GameRun.Control.m_DBMgr.m_SettingDB; } }

        static void PastTheTutorial(GameRun run)
        {
            run.Edit("loading2", "theme=\"0\"", "theme=\"0\" guide=\"1\"");
        }

        static string Example(string name)
        {
            return File.ReadAllText(Path.Combine(Player.GamePlayer.Root, "stubs", "GameServer", "replies", "examples", name + ".xml"));
        }

        // The blank images the shipped replies name, beside the test's replies folder as beside the shipped one.
        static void WithImages(GameRun run)
        {
            string img = Path.Combine(run.Folder, "img");
            Directory.CreateDirectory(img);
            foreach (string f in Directory.GetFiles(Path.Combine(Player.GamePlayer.Root, "stubs", "GameServer", "img")))
                File.Copy(f, Path.Combine(img, Path.GetFileName(f)));
        }

        static int Posts(GameRun run, string action)
        {
            return Regex.Matches(run.ServerLog.ToString(), "^" + action + " ", RegexOptions.Multiline).Count;
        }

        public void Dispose() { AndroidDevice.PurchasesPaid = false; }

        // The lobby's BUY opens the coin shop on the mall reply; a pack's purchase is unpaid: the failed status is
        // posted, the shop closes on the failed result, nothing is added and no purchase is left pending.
        [Fact]
        public void AnUnpaidPackFromTheShopAddsNothing()
        {
            using (GameRun run = new GameRun(PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap OnClickBuy", "wait 1", "screen");
                Assert.Contains("ShopNew2(Clone)/CoinsAll2: 60,000", screen);
                Assert.Contains("ShopNew2(Clone)/CoinsPrice2: $4.99", screen);

                run.Do("tap Item3", "wait 1");

                string log = run.ServerLog.ToString();
                Assert.Contains("payTrack msg={\"ret\":\"false\",\"desc\":\"coins_pack_3\"", log);
                Assert.Matches(@"getPayVerify (?=.*status=1)(?=.*pid=coins_pack_3)", log);
                Assert.Null(GameRun.Find("ShopNew2(Clone)"));
                Assert.NotNull(GameRun.Find("Camera/alertCamera/ShopPayEnd(Clone)/FailsObj"));
                Assert.Equal(before, LvDB.V_GetNowPoint);
                Assert.False(Settings.IfLastPurchase());
            }
        }

        // Paid (the test's own call): the shop's pack is verified with status 0 and desc SHOP; the verify reply's
        // coins go to the balance and the result popup shows them with the VIP points; the pending record is gone.
        [Fact]
        public void APaidPackIsVerifiedAndAddsItsCoins()
        {
            using (GameRun run = new GameRun(r =>
            {
                PastTheTutorial(r);
                r.Reply("getPayVerify", "<root><result gold=\"12000\" plg=\"62000\" isSuc=\"0\" vipbonus=\"2000\" isFirst=\"0\"/>"
                    + "<vip vipid=\"0\" vipvalue=\"10,0.05,0.1,0.1\" nextvip=\"100,0.1,0.2,0.2\" vipadd=\"5\" isvip=\"0\"/></root>");
            }))
            {
                run.Do("wait 6", "tap OnClickBuy", "wait 1");
                AndroidDevice.PurchasesPaid = true;

                string screen = run.Do("tap Item2", "wait 1", "screen");

                Assert.Matches(@"getPayVerify (?=.*status=0)(?=.*desc=SHOP)(?=.*pid=coins_pack_2)", run.ServerLog.ToString());
                Assert.Equal(62000, LvDB.V_GetNowPoint);
                Assert.Contains("ShopPayEnd(Clone)/BuyCoins: 10,000", screen);
                Assert.Contains("ShopPayEnd(Clone)/FirstBuyNum: 2,000", screen);
                Assert.Contains("ShopPayEnd(Clone)/TotalNum: 12,000", screen);
                Assert.Contains("ShopPayEnd(Clone)/VipExp: 5", screen);
                Assert.False(Settings.IfLastPurchase());
            }
        }

        // The harmless mistake: a verify reply of exactly <root></root> is posted once more, then the purchase stays
        // pending; the next lobby start sends it again, and a real reply then adds the coins and clears it.
        [Fact]
        public void AnEmptyVerifyReplyKeepsThePurchaseForTheNextStart()
        {
            using (GameRun run = new GameRun(r => { PastTheTutorial(r); r.Reply("getPayVerify", "<root></root>"); }))
            {
                run.Do("wait 6", "tap OnClickBuy", "wait 1");
                AndroidDevice.PurchasesPaid = true;
                long before = LvDB.V_GetNowPoint;

                run.Do("tap Item1", "wait 2");

                Assert.Equal(2, Posts(run, "getPayVerify"));
                Assert.Equal(before, LvDB.V_GetNowPoint);
                Assert.True(Settings.IfLastPurchase());
                Assert.Equal("coins_pack_1", Settings.GetLastPurchase().PurchaseValue4);
                Assert.Equal("SHOP", Settings.GetLastPurchase().PurchaseValue3);

                AndroidDevice.PurchasesPaid = false;
                run.Reply("getPayVerify", "<root><result gold=\"10000\" plg=\"60000\" isSuc=\"0\" vipbonus=\"0\" isFirst=\"0\"/>"
                    + "<vip vipid=\"-1\" vipvalue=\"0,0,0,0\" nextvip=\"100,0.05,0.1,0.1\" vipadd=\"1\" isvip=\"0\"/></root>");
                run.Restart();
                // a returning guest is asked to connect Facebook first; the lobby then sends the pending purchase
                run.Do("wait 8", "tap OnClickClose", "wait 6");

                Assert.Equal(3, Posts(run, "getPayVerify"));
                Assert.Matches(@"getPayVerify (?=.*status=0)(?=.*desc=SHOP)(?=.*pid=coins_pack_1)[^\n]*\n(?![\s\S]*getPayVerify)", run.ServerLog.ToString());
                Assert.False(Settings.IfLastPurchase());
                Assert.Equal(60000, LvDB.V_GetNowPoint);
            }
        }
    }
}
