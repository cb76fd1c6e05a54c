using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // What the social, race and collect tests share: the player's Facebook connection from the lobby, and the server log.
    static class Social
    {
        // A first start reaches the lobby as a guest; the lobby's friends button signs the stand-in's test user in, which
        // loads the login again as the Facebook player and comes back to the lobby.
        public static void Connect(GameRun run)
        {
            // Twelve seconds allow the sign-in, the second login and the lobby to load.
            run.Do("wait 8", "tap OnClickFriend", "wait 12");
            Assert.Equal("Scence", Application.loadedLevelName);
            Assert.True(GameRun.Control.m_DBMgr.m_LvDB.V_IsFbLogin);
        }

        // The server log's lines for an action ("getSendGift friend=... gid=1 -> replies/getSendGift.xml").
        public static string[] Posts(GameRun run, string action)
        {
            // The action must be followed by a space or, for a post with no fields, by '\r', so a
            // longer action that starts with the same letters is not counted.
            return run.ServerLog.ToString().Split('\n').Where(l => l.StartsWith(action + " ") || l.StartsWith(action + "\r")).ToArray();
        }

        public static void Enter(GameRun run, string machine = "Mission_0")
        {
            run.Do("tap " + machine, "wait 8");
            Assert.Equal("Game", Application.loadedLevelName);
        }

        public static void Spin(GameRun run)
        {
            GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips = 1;   // past the tutorial, whose spin is not posted
            // A spin needs both the press and the release.
            run.Do("tap OnClickSpin", "tap OnClickedSpinRelease", "wait 10");
        }
    }

    public class FacebookTests
    {
        // The job from the start: a guest taps the lobby's friends button, the sign-in stand-in logs the test user in, the
        // login scene loads again as that Facebook player (name and picture JSON posted with the version check) and the
        // lobby comes back.
        [Fact]
        public void ConnectingFromTheLobbyLoadsTheLoginAgainAsTheFacebookPlayer()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8");
                Assert.False(GameRun.Control.m_DBMgr.m_LvDB.V_IsFbLogin);

                Social.Connect(run);

                LevelDB lv = GameRun.Control.m_DBMgr.m_LvDB;
                Assert.Equal("100000000000001", lv.V_FBAccount);
                Assert.Equal("Test", lv.V_UserNickName);
                Assert.Equal("Test", GameRun.Control.m_DBMgr.m_SettingDB.V_FBNickName);
                // The second login posts the Facebook account: accType=1, the test user's id and
                // name.
                Assert.Contains(Social.Posts(run, "loading2"), l => l.Contains("accType=1") && l.Contains("aid=100000000000001") && l.Contains("acc=Test"));
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The invite: the game friends by level, then the invitable friends all ticked; with none ticked the invite sends
        // nothing (the harmless mistake); a friend taken off by the row's tick is left out of the request and the post.
        [Fact]
        public void InvitingSendsTheTickedFriendsAndNothingWhenNoneIsTicked()
        {
            using (GameRun run = new GameRun())
            {
                Social.Connect(run);
                run.Do("tap OnClickFriend", "wait 2");
                string screen = run.Screen();
                Assert.Contains("InviteSystem(Clone)/GiftsListRoot/Invite_0/GiftsName: Bob", screen);
                Assert.Contains("InviteSystem(Clone)/GiftsListRoot/Invite_1/GiftsLv: 12", screen);

                run.Do("tap OnClickInviteFriend", "wait 1");
                screen = run.Screen();
                Assert.Contains("InviteListRoot/Invite_0/InviteName: Carol Invitee", screen);
                Assert.Contains("InviteListRoot/Invite_1/InviteName: Dave Invitee", screen);

                // All friends start ticked, so select-all unticks them all; the invite then posts
                // nothing and leaves the list as it is.
                run.Do("tap OnClickInviteSelectAll", "tap OnClickInvite", "wait 2");
                Assert.Empty(Social.Posts(run, "getInviteFriend"));
                Assert.NotNull(GameRun.Find("Camera/alertCamera/InviteSystem(Clone)/InviteListRoot/Invite_0"));

                // Select-all ticks everyone again; unticking row 0 leaves only the second friend.
                run.Do("tap OnClickInviteSelectAll", "tap Camera/alertCamera/InviteSystem(Clone)/InviteListRoot/Invite_0/BtnYes", "tap OnClickInvite", "wait 2");
                string post = Assert.Single(Social.Posts(run, "getInviteFriend"));
                // The trailing space shows the field holds that single id and no other ids joined
                // to it.
                Assert.Contains("invite=AVinvitable000002 ", post);
                Assert.Contains("type=1", post);
                Assert.NotNull(GameRun.Find("InviteEnd"));
                Assert.Null(GameRun.Find("Camera/alertCamera/InviteSystem(Clone)/InviteListRoot/Invite_0"));
            }
        }

        // The like bonus: the lobby's activity box of type 2 asks Facebook, on its close, for the player's likes; the test
        // user likes the game's page ("Slots"), so the bonus is asked and the reply's bonus is thanked for.
        [Fact]
        public void ClosingTheLikeActivityAsksTheLikeBonus()
        {
            using (GameRun run = new GameRun(r => r.Reply("getActivities",
                "<root><activity eid=\"7\" index=\"1\" type=\"2\" img=\"\" btnbg=\"\" closebg=\"\" btn=\"0,0,100,50\" close=\"0,0,50,50\"/></root>")))
            {
                Social.Connect(run);
                Assert.Empty(Social.Posts(run, "getPlayerFBLike"));

                run.Restart();   // past the tutorial's first lobby, the lobby shows its activities
                run.Do("wait 10");

                // Trim drops the trailing '\r' before the end is compared.
                Assert.EndsWith("like=1 -> replies/getPlayerFBLike.xml", Assert.Single(Social.Posts(run, "getPlayerFBLike")).Trim());
                Assert.Contains("GameSysErr(Clone)/InfoLab: Thank you for liking Slots on Facebook!", run.Screen());
            }
        }

        // The share: the level-up popup's share posts the feed with the check-version reply's share link and, as the
        // level-up reply offers a share bonus, asks it (getFBShare); the race win's share, with no bonus, asks none
        // (RaceTests).
        [Fact]
        public void SharingALevelUpPostsTheFeedAndAsksTheOfferedBonus()
        {
            // Every spin reply is flagged as a level-up, so the first spin opens the level-up
            // popup.
            using (GameRun run = new GameRun(r => r.Edit("spin", "<result ", "<result isLvlUp=\"1\" ")))
            {
                Social.Connect(run);
                Social.Enter(run);
                Social.Spin(run);
                Assert.Contains("PlayerLevelUpNew(Clone)/ShareLab: Share to get 1,000 coins", run.Screen());

                run.Do("tap OnClickShare", "wait 2");
                Assert.Single(Social.Posts(run, "getFBShare"));
                // The feed link is built from the server's address, as the check-version reply
                // gives it.
                Assert.Equal("http://" + run.Player.ServerAddress + "/share?game=slots", GameRun.Control.m_PhoneHelper.m_FeedAdd);

                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The Facebook waits (init, name, friends) share one clock: each wait starts it again, so a long session's answers
        // still come before the 5 s time-out and each caller is answered once.
        [Fact]
        public void EachFacebookWaitStartsItsOwnFiveSeconds()
        {
            using (GameRun run = new GameRun())
            {
                Social.Connect(run);
                int answers = 0;
                // 200 waits of 0.1 s make 20 s, four times the 5 s time-out; a clock that did not
                // start again on each wait would time out the later callers.
                for (int i = 0; i < 200; i++)
                {
                    GameRun.Control.m_FbHelper.FB_GetUserNickNameAndFriend(x => answers++);
                    run.Do("wait 0.1");
                }
                // Every caller is answered exactly once: none is dropped and none is answered
                // twice.
                Assert.Equal(200, answers);
                Assert.Equal("Test", GameRun.Control.m_DBMgr.m_LvDB.V_UserNickName);
            }
        }
    }
}
