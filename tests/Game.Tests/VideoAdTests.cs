using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    // A rewarded video for coins. The ad stand-ins always have an ad ready and play it to the end.
    public class VideoAdTests
    {
        static LevelDB LvDB { get { return GameRun.Control.m_DBMgr.m_LvDB; } }

        // Unity Ads (getAds names no Vungle app): the lobby's chest shows SpeedUp once the ad is ready; its video ends
        // on the success panel, whose Collect posts getAdBonus and adds getAds' video@bonus; the popup closes 4 s later
        // and the chest asks getAds again.
        [Fact]
        public void TheLobbyChestPlaysAVideoForItsCoins()
        {
            using (GameRun run = new GameRun(GameRun.PastTheTutorial))
            {
                // Twenty seconds give startup and getAds time to make the ad ready.
                run.Do("wait 20");
                Assert.True(GameRun.Find("Camera/VideoCoins/SpeedUp") != null);
                // Read after the wait, so the difference holds only the coins from Collect.
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap VideoCoins", "wait 1", "screen");
                Assert.Contains("MoneyNotEnoughAd(Clone)/CollectSuccessTitle: You got 500 free coins!", screen);

                // Counted before Collect, so the last check asks for exactly one more getAds.
                // Multiline lets ^ match at the start of each log line.
                int getAds = Regex.Matches(run.ServerLog.ToString(), "^getAds ", RegexOptions.Multiline).Count;
                run.Do("tap OnClickCollect", "wait 5");

                // The lookaheads accept type and source in either order.
                Assert.Matches(@"getAdBonus (?=.*type=1)(?=.*source=chapter)", run.ServerLog.ToString());
                Assert.Equal(before + 500, LvDB.V_GetNowPoint);
                Assert.Null(GameRun.Find("MoneyNotEnoughAd(Clone)"));
                Assert.Null(GameRun.Find("Camera/VideoCoins/SpeedUp"));
                Assert.Equal(getAds + 1, Regex.Matches(run.ServerLog.ToString(), "^getAds ", RegexOptions.Multiline).Count);
            }
        }

        // Vungle (getAds names a vungle app): the speed-up chest plays through Vungle, which reports the view complete;
        // the chest then syncs the timed bonus again.
        [Fact]
        public void TheSpeedUpChestPlaysThroughVungle()
        {
            using (GameRun run = new GameRun(r =>
            {
                GameRun.PastTheTutorial(r);
                // The video's bonus of 800 is the amount the coins must grow by.
                r.Reply("getAds", "<root><sceneChangeAd advertiser=\"vungle_app1\" rate=\"0\"/><video isAd=\"1\" type=\"2\" bonus=\"800\" advertiser=\"vungle_app1\"/><moregames/></root>");
            }))
            {
                run.Do("wait 20");
                long before = LvDB.V_GetNowPoint;

                run.Do("tap CollectFast", "wait 1", "tap OnClickCollect", "wait 5");

                Assert.Matches(@"getAdBonus (?=.*type=2)(?=.*complete=true)", run.ServerLog.ToString());
                Assert.Equal(before + 800, LvDB.V_GetNowPoint);
                // getSlotDynamicInfo must appear on a later log line than getAdBonus, with any
                // lines between them skipped.
                Assert.Matches(@"getAdBonus [^\n]*\n(?:[^\n]*\n)*getSlotDynamicInfo box=1", run.ServerLog.ToString());
            }
        }

        // The harmless mistake: getAds with tips (an app to install first) shows them; the video then ends without the
        // install, so getAdBonusBag is posted with action 0, the popup closes and nothing is added.
        [Fact]
        public void AVideoWithInstallTipsAddsNoCoins()
        {
            using (GameRun run = new GameRun(r =>
            {
                GameRun.PastTheTutorial(r);
                // tipsTitle is the text StartFather1 must show.
                r.Reply("getAds", "<root><sceneChangeAd advertiser=\"unity\" rate=\"0\"/><video isAd=\"1\" type=\"1\" bonus=\"500\" advertiser=\"unity\" tipsTitle=\"Install and open\" tipsContent=\"Install the app to get coins\"/><moregames/></root>");
            }))
            {
                run.Do("wait 20");
                long before = LvDB.V_GetNowPoint;

                string screen = run.Do("tap VideoCoins", "wait 1", "screen");
                Assert.Contains("MoneyNotEnoughAd(Clone)/StartFather1: Install and open", screen);

                run.Do("tap OnClickGetFreeCoinsCollect", "wait 5");

                Assert.Matches(@"getAdBonusBag (?=.*action=0)", run.ServerLog.ToString());
                // The space after getAdBonus keeps getAdBonusBag lines from matching.
                Assert.DoesNotMatch("(?m)^getAdBonus ", run.ServerLog.ToString());
                Assert.Null(GameRun.Find("MoneyNotEnoughAd(Clone)"));
                Assert.Equal(before, LvDB.V_GetNowPoint);
            }
        }
    }
}
