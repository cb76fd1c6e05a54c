using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The shop and purchases. The billing stand-in answers unpaid; a test may set it paid to see the verify path.
    public class ShopTests : IDisposable
    {
        static LevelDB LvDB { get { return GameRun.Control.m_DBMgr.m_LvDB; } }
        static SettingDB Settings { get { return GameRun.Control.m_DBMgr.m_SettingDB; } }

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
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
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
                GameRun.PastTheTutorial(r);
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
            using (GameRun run = new GameRun(r => { GameRun.PastTheTutorial(r); r.Reply("getPayVerify", "<root></root>"); }))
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

        // The prop shop (the top bar's diamonds) sells wilds for diamonds: getDiamPurchase's count is added to the props,
        // which the machine's prop panel then shows; a purchase the server refuses (no result) gives the diamonds back.
        [Fact]
        public void PropsBoughtWithDiamondsShowInTheMachine()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                run.Do("wait 6");
                LvDB.F_SetPlayerDiam(100); // diamonds bought before
                string screen = run.Do("tap OnClickBuyDiam", "wait 1", "screen");
                Assert.Contains("ShopNew(Clone)/WildPrice2: 18", screen);

                run.Do("tap OnClickBuyWild3", "wait 1");
                Assert.Matches("(?m)^getDiamPurchase (?=.*prop=1001)(?=.*item=3)", run.ServerLog.ToString());
                Assert.Equal(40, LvDB.V_GetNowDaim);
                Assert.Equal(5, LvDB.F_GetmPropNum(1001));

                run.Reply("getDiamPurchase", "<root></root>");
                run.Do("tap OnClickBuyDouble1", "wait 1");
                Assert.Equal(40, LvDB.V_GetNowDaim);
                Assert.Equal(0, LvDB.F_GetmPropNum(1002));

                run.Do("tap OnClickClose", "wait 1", "tap Mission_0", "wait 12");
                Assert.NotNull(GameRun.Find("Camera/PropPanel"));
                Assert.Contains("label  Camera/PropPanel/WildLab: 5", run.Screen());
            }
        }

        // The piggy bank (the top bar's pig) shows getPiggyInfo; unpaid, getPiggyPay gets the failed status and nothing
        // is added; paid, the verified gold is added when the broken pig's panel has played.
        [Fact]
        public void ThePiggyBankIsBoughtOnlyWhenPaid()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;
                string screen = run.Do("tap OnClickPig", "wait 1", "screen");
                Assert.Contains("PigCoins(Clone)/PigCoins: 250,000", screen);

                run.Do("tap OnClickBuy", "wait 1");
                Assert.Matches("(?m)^getPiggyPay (?=.*status=1)(?=.*pid=piggy_bank_1)", run.ServerLog.ToString());
                Assert.Equal(before, LvDB.V_GetNowPoint);
                Assert.False(Settings.IfLastPurchase());

                run.Do("tap OnClickClose", "wait 1", "tap OnClickPig", "wait 1");
                AndroidDevice.PurchasesPaid = true;
                run.Do("tap OnClickBuy", "wait 1");
                Assert.Matches("(?m)^getPiggyPay (?=.*status=0)(?=.*desc=PIGY)", run.ServerLog.ToString());
                Assert.NotNull(GameRun.Find("Camera/alertCamera/PigCoins(Clone)/AfterBuy"));
                Assert.False(Settings.IfLastPurchase());

                run.Do("wait 12");
                Assert.Equal(300000, LvDB.V_GetNowPoint);
            }
        }

        // The random offer that a timed-bonus claim names (ract) is fetched with rAct and shown once its three images are
        // there; type 4 pays getRb's gold.
        [Fact]
        public void TheRandomOfferOfAClaimPaysItsCoins()
        {
            using (GameRun run = new GameRun(r =>
            {
                GameRun.PastTheTutorial(r);
                r.Edit("getSlotClaim", "</root>", "<ract type=\"4\"/></root>");
                GameRun.WithImages(r);
            }))
            {
                run.Do("wait 6");
                string screen = run.Do("tap CollectBox", "wait 2", "screen");
                long before = LvDB.V_GetNowPoint;

                Assert.Matches("(?m)^rAct (?=.*type=4)(?=.*from=1)", run.ServerLog.ToString());
                Assert.Contains("RandomActiveInfoBox(Clone)/Coins: 3,000", screen);
                Assert.NotNull(GameRun.Find("Camera/alertCamera/RandomActiveInfoBox(Clone)/RactObj"));

                run.Do("tap OnClickGoto", "wait 10");
                Assert.Matches("(?m)^getRb ", run.ServerLog.ToString());
                Assert.Null(GameRun.Find("RandomActiveInfoBox(Clone)"));
                Assert.Equal(before + 3000, LvDB.V_GetNowPoint);
            }
        }

        // An activity's offer (the banner of getActivities' type 0, button type 1) sells its pid, unpaid; the first
        // purchase offer (login firstPurchase) opens by itself in the lobby and sells its packs with desc FIRST.
        [Fact]
        public void TheActivityAndFirstPurchaseOffersSellTheirPacks()
        {
            using (GameRun run = new GameRun(r =>
            {
                r.Reply("loading2", GameRun.Example("loading2-firstpurchase"));
                GameRun.PastTheTutorial(r);
                r.Reply("getActivities", GameRun.Example("getActivities-offers"));
                GameRun.WithImages(r);
            }))
            {
                run.Do("wait 7");
                Assert.Contains("ActiveInfoBox(Clone)/CloseTime: 01:00:00", run.Screen());
                run.Do("tap OnClickGoto", "wait 1");
                Assert.Matches("(?m)^getPayVerify (?=.*status=1)(?=.*pid=offer_pack_1)", run.ServerLog.ToString());
                Assert.Null(GameRun.Find("ActiveInfoBox(Clone)"));

                string screen = run.Do("wait 1", "screen");
                Assert.Contains("FirstPurch(Clone)/CoinsList1: 300,000", screen);
                AndroidDevice.PurchasesPaid = true;
                run.Do("tap OnClickGoto2", "wait 1");
                Assert.Matches("(?m)^getPayVerify (?=.*status=0)(?=.*desc=FIRST)(?=.*pid=first_pack_2)", run.ServerLog.ToString());
                Assert.Null(GameRun.Find("FirstPurch(Clone)"));
            }
        }

        // The shop's free coins: getMallFreeCoins' gold is added.
        [Fact]
        public void TheShopsFreeCoinsAreCollected()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;
                run.Do("tap OnClickBuy", "wait 1", "tap OnClickCollect", "wait 1");

                Assert.Matches("(?m)^getMallFreeCoins ", run.ServerLog.ToString());
                Assert.Equal(before + 1000, LvDB.V_GetNowPoint);
            }
        }

        // A limited-time sale (an activity whose eventValues name type 3): its lobby icon shows once the activity's
        // images are there and opens it; closing the shop opened by BUY offers it again, though it is not the first
        // activity; its button buys the sale's pid with desc ACTI<eid>.
        [Fact]
        public void TheLimitedTimeSaleIsOfferedByItsIconAndOnLeavingTheShop()
        {
            using (GameRun run = new GameRun(r =>
            {
                GameRun.PastTheTutorial(r);
                r.Reply("getActivities", GameRun.Example("getActivities-offers"));
                GameRun.WithImages(r);
            }))
            {
                run.Do("wait 7", "tap OnClickClose", "wait 10");
                Assert.True(GameRun.Find("Camera/CoolDownShopping").GetComponent<CoolDownShopping_pre>().CollBox.enabled);

                // An index that the activities lack opens the window empty, and it closes without a fault.
                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.ActiveInfoBox, "9", null, string.Empty, true);
                run.Do("wait 1", "tap OnClickClose", "wait 1");
                Assert.Null(GameRun.Find("ActiveInfoBox(Clone)"));
                Assert.Equal(0, Engine.ExceptionCount);

                string screen = run.Do("tap OnClickColl", "wait 1", "screen");
                Assert.Contains("ActiveInfoBox(Clone)/TimeCoins: 200,000", screen);
                Assert.Contains("ActiveInfoBox(Clone)/TimePrice: $ 4.99", screen);
                run.Do("tap OnClickClose", "wait 1");
                Assert.Null(GameRun.Find("ActiveInfoBox(Clone)"));

                run.Do("tap OnClickBuy", "wait 1", "tap OnClickClose", "wait 1");
                Assert.Contains("ActiveInfoBox(Clone)/TimeCoins: 200,000", run.Screen());

                AndroidDevice.PurchasesPaid = true;
                run.Do("tap OnClickGoto", "wait 1");
                Assert.Matches("(?m)^getPayVerify (?=.*status=0)(?=.*desc=ACTI15)(?=.*pid=salepack1)", run.ServerLog.ToString());
            }
        }
    }
}
