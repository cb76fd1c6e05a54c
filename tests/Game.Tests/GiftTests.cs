using System;
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class GiftTests
    {
        const string Box = "Camera/alertCamera/GiftSystem(Clone)/";
        const string Send = "Camera/alertCamera/SendGift(Clone)/";

        // The job from the start: the lobby's gift box lists the gifts and collects one (its coins added, the bag count
        // down); the lobby's send button, for a Facebook player only, opens the friends to send the day's gift to: with
        // none ticked nothing is sent (the harmless mistake), a friend taken off by the row's tick is left out.
        [Fact]
        public void TheGiftBoxCollectsAGiftAndSendsTheDaysGiftToTheTickedFriends()
        {
            using (GameRun run = new GameRun())
            {
                // Before the Facebook login, the send button opens no SendGift panel.
                run.Do("wait 8", "tap OnClickGift", "wait 1");
                Assert.Null(GameRun.Find("SendGift(Clone)"));
                Social.Connect(run);
                LevelDB lv = GameRun.Control.m_DBMgr.m_LvDB;

                run.Do("tap OnClickGiftsSystem", "wait 2");
                string screen = run.Screen();
                Assert.Contains(Box + "BagListRoot/bag_0/BagSendName: Ann", screen);
                Assert.Contains(Box + "BagListRoot/bag_0/BagSprite: SmallGift", screen);
                Assert.Contains(Box + "BagListRoot/bag_1/BagSprite: Coins", screen);
                long coins = lv.V_GetNowPoint;
                int bags = lv.V_BagNum;

                // BoxA collects bag_0. The request carries its bid=101 and op=0.
                run.Do("tap " + Box + "BagListRoot/bag_0/NotAgreeObj/BoxA", "wait 1");
                // Exactly one collect is posted, and it is answered from getCollectGift.xml.
                Assert.EndsWith("-> replies/getCollectGift.xml", Assert.Single(Social.Posts(run, "getCollectGift")).Trim());
                Assert.Contains("bid=101", Social.Posts(run, "getCollectGift")[0]);
                Assert.Contains("op=0", Social.Posts(run, "getCollectGift")[0]);
                // The gift adds 1,000 coins, and the top bar shows +1,000.
                Assert.Equal(coins + 1000, lv.V_GetNowPoint);
                Assert.Equal(bags - 1, lv.V_BagNum);
                Assert.Contains("TopBar/Father/MoveGoldNum: +1,000", run.Screen());

                run.Do("tap OnClickClose", "wait 1", "tap OnClickGift", "wait 2");
                Assert.Contains(Send + "GiftStartMsg: You can send 10 gifts a day. Sent today: 0", run.Screen());
                run.Do("tap OnClickSendBG", "tap OnClickGiftsStart", "wait 1");
                screen = run.Screen();
                Assert.Contains(Send + "GiftsListRoot/Invite_0/GiftsName: Ann", screen);
                Assert.Contains(Send + "GiftsListRoot/Invite_1/GiftsName: Bob", screen);

                // With all friends already ticked, SelectAll clears them, so the send posts
                // nothing.
                run.Do("tap OnClickGiftsSelectAll", "tap OnClickGifts", "wait 2");
                Assert.Empty(Social.Posts(run, "getSendGift"));

                // Ticking all again and then taking Invite_1 off leaves one friend.
                run.Do("tap OnClickGiftsSelectAll", "tap " + Send + "GiftsListRoot/Invite_1/BtnYes", "tap OnClickGifts", "wait 2");
                string post = Assert.Single(Social.Posts(run, "getSendGift"));
                // The trailing space keeps a longer id that begins with 10002 from matching.
                Assert.Contains("friend=10002 ", post);
                Assert.Contains("gid=1", post);
                Assert.NotNull(GameRun.Find(Send + "EndSendFBPanel"));
                // No exception may have been raised anywhere in the run.
                Assert.Equal(0, UnityEngine.Engine.ExceptionCount);
            }
        }

        // Refusals: a collect the server refuses (suc other than "0") adds nothing and keeps the bag count, though the
        // list is asked again; a send the server refuses (suc other than "1") puts the send panels back and asks the
        // day's gifts again.
        [Fact]
        public void RefusedCollectsAndSendsChangeNothingAndAskAgain()
        {
            using (GameRun run = new GameRun(r =>
            {
                // Note the opposite codes: a collect succeeds on "0" and a send on "1", so each of
                // these is a refusal.
                r.Reply("getCollectGift", "<root><result suc=\"1\" bonus=\"1000\"/></root>");
                r.Reply("getSendGift", "<root><result suc=\"0\"/></root>");
            }))
            {
                Social.Connect(run);
                LevelDB lv = GameRun.Control.m_DBMgr.m_LvDB;
                run.Do("tap OnClickGiftsSystem", "wait 2");
                long coins = lv.V_GetNowPoint;
                int bags = lv.V_BagNum;

                run.Do("tap " + Box + "BagListRoot/bag_1/NotAgreeObj/BoxA", "wait 3");
                Assert.Contains("bid=102", Assert.Single(Social.Posts(run, "getCollectGift")));
                Assert.Equal(coins, lv.V_GetNowPoint);
                Assert.Equal(bags, lv.V_BagNum);
                // Two list requests: one when the box opened and one asked again after the
                // refusal.
                Assert.Equal(2, Social.Posts(run, "getGiftList").Length);

                // The count is taken first, so that the asking again shows as growth.
                int asked = Social.Posts(run, "isSendGift").Length;
                run.Do("tap OnClickSendBG", "tap OnClickGiftsStart", "wait 1", "tap OnClickGifts", "wait 2");
                Assert.Single(Social.Posts(run, "getSendGift"));
                Assert.Null(GameRun.Find(Box + "EndSendFBPanel"));
                Assert.NotNull(GameRun.Find(Box + "SendFBPanel"));
                Assert.True(Social.Posts(run, "isSendGift").Length > asked);
            }
        }

        // The inbox: the news of the login's getNews, one row each, a row with a link gets the link's button, which opens it.
        [Fact]
        public void TheInboxListsTheNewsAndItsLinkButtonOpensTheLink()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8", "tap OnClickSetting", "wait 1", "tap OnClickInBox", "wait 1");
                string screen = run.Screen();
                const string List = "Camera/alertCamera/InBoxInfo(Clone)/ListRoot/";
                Assert.Contains(List + "new_0/Title: Welcome!", screen);
                Assert.Contains(List + "new_0/BtnLab: More", screen);
                Assert.Contains(List + "new_1/Info: The IcePrincess tournament is open.\\nThe top 3 players share the pool.", screen);
                Assert.Contains(List + "new_2/Title: Hourly bonus", screen);
                Assert.Null(GameRun.Find(List + "new_1/UrlBtn"));

                // OpenURL writes to standard error. The writer is put back in finally, so a
                // failing tap does not leave later tests writing into this log.
                TextWriter err = Console.Error;
                StringWriter log = new StringWriter();
                Console.SetError(log);
                try { run.Do("tap " + List + "new_0/UrlBtn"); }
                finally { Console.SetError(err); }
                Assert.Contains("[OpenURL] http://" + run.Player.ServerAddress + "/news/welcome", log.ToString());
            }
        }
    }
}
