using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Free coins and daily bonuses, from the lobby as the player collects them.
    public class FreeCoinsTests
    {
        /// <summary>
        /// The database is read each time through Control rather than kept, so the tests see
        /// whatever Control holds after each scene load.
        /// </summary>
        static LevelDB LvDB { get { return GameRun.Control.m_DBMgr.m_LvDB; } }

        [Fact]
        public void TheHourlyBonusAddsTheClaimedCoins()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap CollectBox", "wait 4", "screen");

                // The claim's two fields may come in either order.
                Assert.Matches("getSlotClaim (isnew=1 stu=1|stu=1 isnew=1) -> replies/getSlotClaim.xml", run.ServerLog.ToString());
                Assert.Equal(before + 1000, LvDB.V_GetNowPoint);
                // The next claim is an hour away; "00:59:5" allows for the seconds that pass
                // during the 4 s wait.
                Assert.Contains("label  Camera/CollectBox/ContionNum: Next collect in 00:59:5", screen);
                Assert.Contains("sprite Camera/CollectBox/Collect: NotCollect", screen);
            }
        }

        // The harmless mistake: a claim answered with stu="1" and no bonus shows GameSysErr 30004 and adds nothing;
        // a claim answered without playerclaim adds nothing either; both give the box back to the player.
        [Fact]
        public void AClaimWithoutBonusShowsTheErrorAndAddsNothing()
        {
            using (GameRun run = new GameRun(r => { GameRun.PastTheTutorial(r); r.Reply("getSlotClaim", GameRun.Example("getSlotClaim-nobonus")); }))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap CollectBox", "wait 1", "screen");

                Assert.Contains("GameSysErr(Clone)/InfoLab: This bonus could not be collected.", screen);
                Assert.Equal(before, LvDB.V_GetNowPoint);
                // After an error the box's collider is on again, so the player can retry.
                Assert.True(GameRun.Find("Camera/CollectBox").GetComponent<BoxCollider>().enabled);

                run.Reply("getSlotClaim", "<root></root>");
                run.Do("tap OnClickClose", "wait 1", "tap CollectBox", "wait 1");

                // Two claims were posted, and neither changed the balance.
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
                GameRun.PastTheTutorial(r);
                r.Reply("getSlotDynamicInfo", GameRun.Example("getSlotDynamicInfo-megawheel"));
                r.Reply("getSlotClaim", GameRun.Example("getSlotClaim-megawheel"));
            }))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap CollectBox", "wait 1", "screen");
                Assert.Contains("DayBonusNew(Clone)/TurntableList14: 50,000", screen);

                screen = run.Do("tap OnClickSpin", "wait 16", "screen");
                Assert.Contains("DayBonusNew(Clone)/BonusText: 2,000", screen);
                // AllBonusText is the wheel's bonus times the VIP factor: 2,000 becomes 3,000, a
                // factor of 1.5.
                Assert.Contains("DayBonusNew(Clone)/AllBonusText: 3,000", screen);
                // the wheel stops on megagold[1] == bonus: 3600 + 360 - 1*24 degrees
                Assert.Equal(3600f + 360f - 24f, GameRun.Find("DayBonusNew(Clone)").GetComponent<DayBonusNew_pre>().m_dRotateAngle);

                run.Do("tap OnClickCollect", "wait 4");
                Assert.Equal(before + 3000, LvDB.V_GetNowPoint);
                Assert.Contains("DayBonusNew(Clone)/Price2B: Only $2.99", run.Screen());

                // The paid wheel posts getMegaSpinPay with status=1, then closes without adding
                // coins.
                run.Do("tap OnClick299", "wait 2");
                Assert.Contains("getMegaSpinPay", run.ServerLog.ToString());
                Assert.Matches(@"getMegaSpinPay .*status=1", run.ServerLog.ToString());
                Assert.Null(GameRun.Find("DayBonusNew(Clone)"));
                Assert.Equal(before + 3000, LvDB.V_GetNowPoint);
            }
        }

        // The daily turntable: getPlayerDaily's signMega wheel (at the lobby start) shows it once the lobby's tutorial
        // is done; its spin posts getPlayerDaily stu=1 and stops on signMega@bonus; Collect adds bonus x VIP. A spin
        // answered without signMega gives the Spin button back and adds nothing.
        [Fact]
        public void TheDailyTurntableSpinsForTheDayBonus()
        {
            using (GameRun run = new GameRun(r => { GameRun.PastTheTutorial(r); r.Reply("getPlayerDaily", GameRun.Example("getPlayerDaily-turntable")); }))
            {
                run.Do("wait 1");
                GameRun.Control.m_DBMgr.m_SettingDB.V_IfNoviceTipsThird = 1; // a returning player: the lobby's tutorial is done
                string screen = run.Do("wait 6", "screen");
                Assert.Contains("DailyTurntable(Clone)/TurntableList219: 50,000", screen);
                long before = LvDB.V_GetNowPoint;
                DailyTurntable_pre wheel = GameRun.Find("DailyTurntable(Clone)").GetComponent<DailyTurntable_pre>();

                // A spin reply without signMega must give the Spin button back and leave the wheel
                // still.
                run.Reply("getPlayerDaily", "<root></root>");
                run.Do("tap OnClickSpin", "wait 1");
                Assert.True(wheel.SpinBox.enabled);
                Assert.False(wheel.m_IfStartRotation);

                run.Reply("getPlayerDaily", GameRun.Example("getPlayerDaily-turntable"));
                screen = run.Do("tap OnClickSpin", "wait 16", "screen");
                Assert.Matches("(?m)^getPlayerDaily (isnew=1 stu=1|stu=1 isnew=1) ", run.ServerLog.ToString());
                // The same VIP factor applies here: the 5,000 slot pays 7,500.
                Assert.Contains("DailyTurntable(Clone)/AllBonusText: 7,500", screen);
                // it stops on the slot of megagold == bonus (5000 is the fourth): 3600 + 360 - 3*18 degrees
                Assert.Equal(3906f, wheel.m_dRotateAngle);

                run.Do("tap OnClickCollect", "wait 1");
                Assert.Equal(before + 7500, LvDB.V_GetNowPoint);
                Assert.Null(GameRun.Find("DailyTurntable(Clone)"));
            }
        }

        // The sign-in calendar (the lobby's sign button) shows today and tomorrow from getPlayerDaily; collecting
        // today's coins posts type 1 and adds playersignin@bonus; a player without VIP is shown the VIP info instead.
        [Fact]
        public void TheSignInCalendarPaysTodaysCoins()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap OnClickSign", "wait 1", "screen");
                // Today is day 1 of 15.
                Assert.Contains("DayBonusNew4(Clone)/LabDays0: 1/15", screen);
                Assert.Contains("DayBonusNew4(Clone)/CoinValues0: 1,000", screen);
                Assert.Contains("DayBonusNew4(Clone)/VipCoinValues1: 3,000", screen);
                Assert.Contains("sprite Camera/alertCamera/DayBonusNew4(Clone)/AlertObj/LeftCoin: collect", screen);

                run.Do("tap OnClickCollectCoin", "wait 1");
                Assert.Matches("(?m)^getPlayerDaily (?=.*stu=1)(?=.*type=1)", run.ServerLog.ToString());
                Assert.Equal(before + 1000, LvDB.V_GetNowPoint);

                // A player at VIP 0 gets the VIP info instead of the VIP coins: no type 2 is
                // posted and the calendar closes.
                screen = run.Do("tap OnClickCollectVip", "wait 1", "screen");
                Assert.DoesNotMatch("(?m)^getPlayerDaily (?=.*type=2)", run.ServerLog.ToString());
                Assert.Contains("VipShowInfo(Clone)/NowVipLv: VIP 0", screen);
                Assert.Null(GameRun.Find("DayBonusNew4(Clone)"));
            }
        }

        // A new player (login isnew="1") is greeted with the starting balance, which closes by itself after 6 s.
        [Fact]
        public void ANewPlayerIsGreetedWithTheWelcomeBonus()
        {
            using (GameRun run = new GameRun(r => r.Edit("loading2", "isnew=\"0\"", "isnew=\"1\"")))
            {
                string screen = run.Do("wait 6", "screen");
                Assert.Contains("WelcomeBonus(Clone)/CoinLab: $ 50,000", screen);

                // Six seconds plus seven is past the greeting's 6 s, so it has closed by itself.
                run.Do("wait 7");
                Assert.Null(GameRun.Find("WelcomeBonus(Clone)"));
                // The greeting clears the new-player flag.
                Assert.False(LvDB.V_isNew);
            }
        }

        // A Facebook post's link (Android's FacebookBonus_CallBack) opens the bonus on fb's reply; Collect posts getfb,
        // and the coins count up into the balance. An expired link (no result) shows the expired panel.
        [Fact]
        public void AFacebookBonusLinkPaysItsCoins()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;

                // This stands for the platform's callback when the app is opened from a post's
                // link.
                GameObject.Find("DataMgr").SendMessage("FacebookBonus_CallBack", "fbpost1");
                string screen = run.Do("wait 1", "screen");
                Assert.Matches("(?m)^fb bid=fbpost1 ", run.ServerLog.ToString());
                Assert.Contains("FaceBookBonus(Clone)/FBBCoins: $5,000", screen);

                // Ten seconds let the coins count up fully before the balance is checked.
                run.Do("tap OnClickCollect", "wait 10");
                Assert.Matches("(?m)^getfb bid=fbpost1 ", run.ServerLog.ToString());
                Assert.Null(GameRun.Find("FaceBookBonus(Clone)"));
                Assert.Equal(before + 5000, LvDB.V_GetNowPoint);

                // A reply with no result is an expired link.
                run.Reply("fb", "<root></root>");
                GameObject.Find("DataMgr").SendMessage("FacebookBonus_CallBack", "old");
                run.Do("wait 1");
                Assert.NotNull(GameRun.Find("Camera/alertCamera/FaceBookBonus(Clone)/GiftExpired"));
            }
        }

        // The month card from its banner: bought with diamonds (getCard action 0), its day's coins collected
        // (action 1) from player@bonus; too few diamonds shows NotEnoughDiam and posts nothing.
        [Fact]
        public void TheMonthCardIsBoughtWithDiamondsAndPaysItsDay()
        {
            // The card prices are 100, 250 and 600 diamonds; with 300 diamonds, card 1003 can't be
            // bought but card 1002 can (300 - 250 = 50).
            const string cards = "<cards><card id=\"1001\" bonus=\"10000\" diam=\"100\" duration=\"30\"/><card id=\"1002\" bonus=\"30000\" diam=\"250\" duration=\"30\"/><card id=\"1003\" bonus=\"80000\" diam=\"600\" duration=\"30\"/></cards>";
            using (GameRun run = new GameRun(r =>
            {
                GameRun.PastTheTutorial(r);
                r.Reply("getActivities", GameRun.Example("getActivities-offers"));
                r.Reply("getCard", "<root><player diam=\"300\" bonus=\"0\" gold=\"50000\"/>" + cards + "</root>");
                GameRun.WithImages(r);
            }))
            {
                run.Do("wait 7", "tap OnClickClose", "wait 1");
                GameRun.Find("Camera/ActivityWindow").GetComponent<ActivityWindow_pre>().MovePoint(2); // the card's banner
                run.Do("tap ActivityPre_2", "wait 1");
                Assert.Equal(300, LvDB.V_GetNowDaim);
                Assert.NotNull(GameRun.Find("Camera/alertCamera/CardInfo(Clone)/BeforeBuy"));
                long before = LvDB.V_GetNowPoint;

                run.Do("tap OnClickBuy3", "wait 1");
                Assert.NotNull(GameRun.Find("Camera/alertCamera/CardInfo(Clone)/NotEnoughDiam"));
                // Too few diamonds posts no action at all.
                Assert.DoesNotMatch("(?m)^getCard (?=.*action)", run.ServerLog.ToString());

                // Substring(7) drops the leading "<cards>" (7 characters), so the info element
                // goes inside the same cards element.
                run.Reply("getCard", "<root><player diam=\"50\" bonus=\"0\" gold=\"50000\"/><cards><info card=\"1002\" duration=\"30\" collect=\"0\"/>" + cards.Substring(7) + "</root>");
                // The not-enough panel has to be closed before another card can be bought.
                string screen = run.Do("tap OnclickCloseBuyDiam", "tap OnClickBuy2", "wait 1", "screen");
                Assert.Matches("(?m)^getCard (?=.*action=0)(?=.*card=1002)", run.ServerLog.ToString());
                Assert.Equal(50, LvDB.V_GetNowDaim);
                Assert.Contains("CardInfo(Clone)/CollectCoins: 30,000", screen);

                // The collect reply pays the card's bonus of 30,000 and has one day less (29).
                run.Reply("getCard", "<root><player diam=\"50\" bonus=\"30000\" gold=\"80000\"/><cards><info card=\"1002\" duration=\"29\" collect=\"1\"/>" + cards.Substring(7) + "</root>");
                run.Do("tap OnClickCollect", "wait 1");
                Assert.Matches("(?m)^getCard (?=.*action=1)(?=.*card=1002)", run.ServerLog.ToString());
                Assert.Equal(before + 30000, LvDB.V_GetNowPoint);
                Assert.Null(GameRun.Find("CardInfo(Clone)"));
            }
        }

        // The growth fund from its banner opens on the third fund of getFund; bought with diamonds (action 0), its first
        // day is collected (action 1): the rewards' gold becomes the balance and the props are counted.
        [Fact]
        public void TheGrowthFundIsBoughtWithDiamondsAndPaysItsDay()
        {
            using (GameRun run = new GameRun(r => { GameRun.PastTheTutorial(r); r.Reply("getActivities", GameRun.Example("getActivities-offers")); GameRun.WithImages(r); }))
            {
                run.Do("wait 7", "tap OnClickClose", "wait 1");
                GameRun.Find("Camera/ActivityWindow").GetComponent<ActivityWindow_pre>().MovePoint(3); // the fund's banner
                string screen = run.Do("tap ActivityPre_3", "wait 1", "screen");
                Assert.Contains("FundInfo(Clone)/BeforeBuyGens2: 300", screen);
                Assert.Contains("FundInfo(Clone)/BeforeBuyCoins4: 200000", screen);

                LvDB.F_SetPlayerDiam(500); // diamonds bought before
                run.Reply("getFund", GameRun.Example("getFund-bought"));
                run.Do("tap OnClickBuy", "wait 1");
                Assert.Matches("(?m)^getFund (?=.*action=0)(?=.*fund=1003)", run.ServerLog.ToString());
                Assert.Equal(200, LvDB.V_GetNowDaim);
                Assert.NotNull(GameRun.Find("Camera/alertCamera/FundInfo(Clone)/AfterBuy"));

                // The fund reply gets a rewards element, and day 0 is marked collected.
                run.Reply("getFund", GameRun.Example("getFund-bought").Replace("<fund>", "<fund><rewards gold=\"90000\" diam=\"205\" props=\"1001*1,1002*1\"/>").Replace("collects=\"\"", "collects=\"0\""));
                run.Do("tap OnClickCollect1", "wait 1");
                Assert.Matches("(?m)^getFund (?=.*action=1)(?=.*fund=1003)", run.ServerLog.ToString());
                // The rewards' gold and diamonds replace the balances rather than being added to
                // them: 90000 and 205.
                Assert.Equal(90000, LvDB.V_GetNowPoint);
                Assert.Equal(205, LvDB.V_GetNowDaim);
                // The props are given as "id*count" pairs separated by commas.
                Assert.Equal(1, LvDB.F_GetmPropNum(1001));
                Assert.Equal(1, LvDB.F_GetmPropNum(1002));
            }
        }

        // The rate-us reward, as the end of a spin opens it (spin reply root/rate@bonus, login game@rate): OK opens the
        // store and, for a player who hasn't rated, asks getRateBonus a second later; Collect adds its ad@bonus. A player
        // who has rated (login isRate="1") only goes to the store.
        [Fact]
        public void RatingTheGamePaysTheRateBonusOnce()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                run.Do("wait 6");
                long before = LvDB.V_GetNowPoint;
                GameRun.Control.m_DBMgr.m_SettingDB.V_RateCoins = 2000;
                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate, string.Empty);
                string screen = run.Do("wait 1", "screen");
                Assert.Contains("GoToRate(Clone)/MoneyLab: 2,000", screen);

                // The bonus is asked a second after OK, so the wait is 2 s.
                run.Do("tap OnClickOk", "wait 2");
                Assert.Matches("(?m)^getRateBonus ", run.ServerLog.ToString());
                Assert.Equal("1", LvDB.V_IfRate);
                Assert.NotNull(GameRun.Find("Camera/alertCamera/GoToRate(Clone)/BonusObj"));

                run.Do("tap OnClickCollect", "wait 4");
                Assert.Equal(before + 2000, LvDB.V_GetNowPoint);
                Assert.Null(GameRun.Find("GoToRate(Clone)"));

                // Once V_IfRate is "1", OK goes only to the store: getRateBonus stays at a single
                // post and the popup closes.
                GameRun.Control.m_DBMgr.m_SettingDB.V_RateCoins = 2000;
                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate, string.Empty);
                run.Do("wait 1", "tap OnClickOk", "wait 2");
                Assert.Single(Regex.Matches(run.ServerLog.ToString(), "(?m)^getRateBonus "));
                Assert.Null(GameRun.Find("GoToRate(Clone)"));
            }
        }

        // The coins tracker in a machine lists getCoinsTracker's lines; a spin hides it.
        [Fact]
        public void TheCoinsTrackerListsWhereCoinsCameFrom()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                string screen = run.Do("wait 6", "tap Mission_0", "wait 12", "tap OnClickTrack", "wait 1", "screen");

                Assert.Matches("(?m)^coinsTracker ", run.ServerLog.ToString());
                Assert.Contains("label  Camera/CoinsTrack/Father/Title1: Hourly bonus", screen);
                Assert.Contains("label  Camera/CoinsTrack/Father/Value1: +5,000", screen);

                // The StartSpin event alone hides the tracker, with no wait needed.
                GameRun.Control.m_EventMgr.SendEvent(EM_GAMEEVENT.StartSpin, null, null);
                Assert.Null(GameRun.Find("Camera/CoinsTrack/Father"));
            }
        }

        // A promoted app's banner opens its store page; the app isn't installed two seconds later (the device's
        // answer), so nothing is paid. Once installed, getPromotionBonus's bonus shows in GoogleAd and Collect adds it.
        [Fact]
        public void APromotedAppsDownloadBonusIsPaidOnlyOnceInstalled()
        {
            using (GameRun run = new GameRun(r => { GameRun.PastTheTutorial(r); r.Reply("getActivities", GameRun.Example("getActivities-offers")); GameRun.WithImages(r); }))
            {
                run.Do("wait 7", "tap OnClickClose", "wait 1");
                GameRun.Find("Camera/ActivityWindow").GetComponent<ActivityWindow_pre>().MovePoint(4); // the app's banner
                Assert.Contains("ActivityPre_4/MyLab: $10,000", run.Screen());
                long before = LvDB.V_GetNowPoint;

                // Three seconds in, the app is still not installed, so no bonus is asked.
                run.Do("tap ActivityPre_4", "wait 3");
                Assert.DoesNotMatch("(?m)^getPromotionBonus ", run.ServerLog.ToString());
                Assert.Equal("com.example.promoted", GameRun.Control.m_PhoneHelper.GoogleNum);

                LvDB.F_GetGoogleCoins("23"); // what the banner asks once the device reports the app installed
                string screen = run.Do("wait 1", "screen");
                Assert.Matches("(?m)^getPromotionBonus downloadId=23 ", run.ServerLog.ToString());
                Assert.Contains("GoogleAd(Clone)/BonusLab: You got 10,000 free coins!", screen);

                run.Do("tap OnClickCollect", "wait 1");
                Assert.Equal(before + 10000, LvDB.V_GetNowPoint);
            }
        }

    }
}
