using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RaceTests
    {
        /// <summary>
        /// Path prefix of the Top 100 popup's rows in the lines that Screen() lists.
        /// </summary>
        const string Top = "Camera/alertCamera/Top100(Clone)/";
        /// <summary>
        /// Path prefix of the race panel's player rows. "Raceing" is spelled as the scene names it.
        /// </summary>
        const string Players = "Camera/RaceingPanel/Players/";

        /// <summary>
        /// {0} is the list of players near this one and {1} is the prize label of rank 2 in
        /// winplayers. Rows in winplayers carry a prize label as their fourth field, and the near
        /// rows don't. The panel shows prize labels only for ranks that appear in winplayers.
        /// </summary>
        const string Tournament = "<result tid=\"1\" times=\"3600\" time=\"1800\" players=\"25\" pool=\"1,250,000\" vipbonus=\"1\" "
            + "rank=\"{0}\" winplayers=\"0,1,520000,50K,Ann,10002,1|0,2,310000,{1},Eve,10005,0|0,3,180000,10K,Bob,10003,0\" "
            + "history=\"1,IcePrincess,2,20K,2025-01-14\" range=\"Lv 1-10\"/>";
        /// <summary>
        /// The own row (Demo, 10001) is fourth, between ranks 3 and 5, so it is the middle of the
        /// three rows.
        /// </summary>
        const string NearFourth = "0,3,180000,Bob,10003,0|0,4,125000,Demo,10001,0|0,5,90000,Cat,10004,0";
        /// <summary>
        /// The own row is second here, so it picks up the rank-2 prize label from winplayers.
        /// </summary>
        const string NearSecond = "0,1,520000,Ann,10002,1|0,2,310000,Demo,10001,0|0,3,180000,Bob,10003,0";

        /// <summary>
        /// The default "20K" is shown as 20,000 in the leave warning. Passing "1.5M" gives
        /// 1,500,000.
        /// </summary>
        static string Race(string near, string second = "20K") { return string.Format(Tournament, near, second); }

        // The job from the start: the lobby's ranking button opens the week's Top 100 of the first tab (ranking type 2):
        // the rows, the own row without a bonus (its button hidden, its description shown: the harmless mistake) and the
        // week's countdown; another tab asks its type, and a reply for another type than the one asked is left aside; the
        // own row's bonus is on its button, so the month's own row without bonus shows none.
        [Fact]
        public void TheTop100ShowsTheWeekAndTheOwnRowWithItsBonusOrDescription()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8", "tap OnClickRank", "wait 1");
                string screen = run.Screen();
                Assert.Contains("ranking type=2 ", Social.Posts(run, "ranking")[0]);
                Assert.Contains(Top + "TopListRoot/top_0/UserName: Ann", screen);
                Assert.Contains(Top + "TopListRoot/top_0/UserBonus: $50,000", screen);
                Assert.Contains(Top + "TopListRoot/top_1/UserRank: Top22", screen);
                // The own row's rank comes from the ranking reply, not from the rows listed above
                // it.
                Assert.Contains(Top + "TopSelf/RankNum: 9", screen);
                Assert.Contains(Top + "TopSelf/BtnNoneLab: Keep spinning", screen);
                // This own row has no bonus, so its button is missing entirely rather than empty.
                Assert.Null(GameRun.Find(Top + "TopSelf/Btn"));
                Assert.Contains(Top + "TopListRoot/top_0/UserTime: Ends in 0d 01:00:00", screen);
                run.Do("wait 2");
                // Two seconds of waiting take the countdown from 01:00:00 to 00:59:58.
                Assert.Contains(Top + "TopListRoot/top_0/UserTime: Ends in 0d 00:59:58", run.Screen());

                // The reply is edited so it answers for type 1, the type the next tab asks for. A
                // reply for any other type would be left aside.
                run.Edit("ranking", "<week type=\"2\"", "<week type=\"1\"");
                run.Edit("ranking", "desc=\"Keep spinning\"", "bonus=\"5000\"");
                run.Edit("ranking", "<month leftTime=\"86400\"/>", "<month leftTime=\"86400\"><r myself=\"1\" rank=\"40\" fb=\"0\" score=\"750\" p_name=\"Guest\" desc=\"Spin more\"/></month>");
                run.Do("tap OnClickTop2", "wait 1");
                screen = run.Screen();
                Assert.Contains("ranking type=1 ", Social.Posts(run, "ranking")[1]);
                Assert.Contains(Top + "TopSelf/Btn/UserBonus: $5,000", screen);
                Assert.DoesNotContain("BtnNoneLab", screen);
                screen = run.Do("tap OnClickMonth", "wait 1", "screen");
                Assert.Contains(Top + "TopSelf/BtnNoneLab: Spin more", screen);
                Assert.DoesNotContain("UserBonus", screen);

                run.Do("tap OnClickTop3", "wait 1");
                Assert.Contains("ranking type=3 ", Social.Posts(run, "ranking")[2]);
                Assert.Null(GameRun.Find(Top + "TopListRoot/top_0"));
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The race panel of a machine: the tournament's countdown, pool and the three players around this one, the own
        // row marked; the panel asks the tournament again every 20 s, and a better rank moves the own row up with its
        // prize label and the rank-up effect; when the countdown ends, the race-over panel's tick asks for the result;
        // a tournament id "0" closes the race.
        [Fact]
        public void TheRacePanelFollowsTheTournamentAndTheOwnRankRises()
        {
            using (GameRun run = new GameRun(r => r.Reply("tournament", Race(NearFourth))))
            {
                run.Do("wait 8");
                Social.Enter(run);
                string screen = run.Screen();
                Assert.Contains("Camera/RaceingPanel/Race/GameRewardPool: 1,250,000", screen);
                Assert.Contains(Players + "Lab_RaceNum: 25", screen);
                Assert.Contains(Players + "Player2/RankNum: 4", screen);
                Assert.Contains(Players + "Player2/BackImg: MyBg", screen);
                Assert.Contains(Players + "Player1/ReawrdLab: 10K", screen);
                Assert.DoesNotContain(Players + "Player2/ReawrdLab", screen);
                // Index 1 is the middle of the three near rows, where NearFourth puts the own row.
                Assert.Equal(1, GameRun.Control.m_DBMgr.m_RaceDB.F_GetSelfRankIndex());

                RaceDB race = GameRun.Control.m_DBMgr.m_RaceDB;
                run.Reply("tournament", Race(NearSecond));
                // Twenty seconds is the panel's polling interval, so a shorter wait would not ask
                // again.
                run.Do("wait 20");   // the panel asks again
                screen = run.Screen();
                Assert.Contains(Players + "Player2/RankNum: 2", screen);
                Assert.Contains(Players + "Player2/ReawrdLab: 20K", screen);
                Assert.Contains(Players + "Player1/RankNum: 1", screen);
                Assert.Equal(2, race.V_RaceRankNum);
                Assert.NotNull(GameRun.Find(Players + "Player2/RaceEff"));

                // A time of 3 s lets the countdown end inside the following 5-second wait, so the
                // race-over panel appears for the Send tap.
                run.Reply("tournament", Race(NearSecond).Replace("time=\"1800\"", "time=\"3\""));
                race.F_GetRaceInfo();   // as the panel's next ask, 20 s on
                run.Do("wait 5", "tap OnClickSend");
                Assert.True(race.V_IfSendMeResule);

                // A tournament id of "0" means there is no running race, and it closes the panel.
                run.Reply("tournament", "<result tid=\"0\"/>");
                race.F_GetRaceInfo();
                run.Do("wait 1");
                Assert.False(race.V_IsOpenRace);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // Leaving a machine while in a prize rank warns with the prize, in thousands ("K") or millions ("M"); playing on
        // stays, leaving goes to the lobby.
        [Fact]
        public void LeavingWhileInAPrizeRankWarnsWithThePrizeFirst()
        {
            using (GameRun run = new GameRun(r => r.Reply("tournament", Race(NearSecond))))
            {
                run.Do("wait 8");
                Social.Enter(run);
                GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTipsSecond = 1;   // past the tutorial, which keeps the player in

                run.Do("tap OnClickBackHome", "wait 1");
                string screen = run.Screen();
                Assert.Contains("GoOutRank(Clone)/rankNum: 2", screen);
                Assert.Contains("GoOutRank(Clone)/winNum: 20,000", screen);
                run.Do("tap OnClickPlay", "wait 1");
                Assert.Null(GameRun.Find("GoOutRank(Clone)"));

                // "1.5M" must come out in the warning as 1,500,000, in millions where "20K" was in
                // thousands.
                run.Reply("tournament", Race(NearSecond, "1.5M"));
                GameRun.Control.m_DBMgr.m_RaceDB.F_GetRaceInfo();   // as the panel's next ask, 20 s on
                run.Do("wait 1", "tap OnClickBackHome", "wait 1");
                Assert.Contains("GoOutRank(Clone)/winNum: 1,500,000", run.Screen());

                run.Do("tap OnClickLeave", "wait 6");
                // "Scence" is the lobby scene's name as the game spells it.
                Assert.Equal("Scence", Application.loadedLevelName);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The result, polled in the lobby (getPersonal): a prize shows the end popup with the top ranks and the own prize,
        // its share posts the race story without asking a bonus (a race gives none) and its close adds the prize; a
        // result without the own rank shows nothing unless the player asked for the result, then the ranks only.
        [Fact]
        public void TheRaceResultShowsThePrizeAndOnlyTheRanksWhenAskedFor()
        {
            using (GameRun run = new GameRun(r => r.Reply("getPersonal", "<root><hasMallFreeCoins value=\"false\"/>"
                + "<tour rank=\"2\" score=\"310000\" bonus=\"20000\" level=\"IcePrincess\" vipbonus=\"0\" plg=\"70000\" "
                + "topRank=\"0,1,520000,50K,Ann,10002,1|0,2,310000,20K,Demo,10001,0|0,3,180000,10K,Bob,10003,0\"/></root>")))
            {
                Social.Connect(run);
                run.Restart();   // past the tutorial's first lobby, the lobby shows the race result
                run.Do("wait 30");
                const string End = "Camera/alertCamera/EndHasBonus(Clone)/";
                string screen = run.Screen();
                Assert.Contains(End + "rankNum: 2", screen);
                Assert.Contains(End + "WinNum: 20,000", screen);
                Assert.Contains(End + "Bonus/ListRootBonus/RankBox_0/NickName: Ann", screen);
                Assert.Contains(End + "Bonus/ListRootBonus/RankBox_2/Bonusnum: 10K", screen);

                // The reply is changed before the close, so the next poll returns a result without
                // the own rank.
                run.Reply("getPersonal", "<root><tour level=\"IcePrincess\" topRank=\"0,1,520000,50K,Ann,10002,1\"/></root>");
                run.Do("tap OnClickShowBonus", "wait 1");
                Assert.Contains("TopBar/Father/MoveGoldNum: +20,000", run.Screen());
                Assert.Empty(Social.Posts(run, "getFBShare"));
                run.Do("wait 4");
                Assert.Null(GameRun.Find("EndHasBonus(Clone)"));
                // Closing the popup consumes the stored result. Without that, the next poll could
                // not show the popup again.
                Assert.Null(GameRun.Control.m_DBMgr.m_RaceDB.V_GetRaceEndInfo);

                RaceDB race = GameRun.Control.m_DBMgr.m_RaceDB;
                race.F_GetRaceReward();   // as the lobby's next ask, 21 s on
                run.Do("wait 1");
                Assert.Null(GameRun.Find("EndHasBonus(Clone)"));

                // The flag is set directly in place of the race-over panel's tick. With it set, a
                // result without the own rank shows the ranks only.
                race.V_IfSendMeResule = true;   // the race-over panel's tick
                race.F_GetRaceReward();
                run.Do("wait 1");
                Assert.True(race.V_isOnlyRank);
                Assert.NotNull(GameRun.Find(End + "Rank"));
                Assert.Null(GameRun.Find(End + "Bonus"));
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The lobby's tournament ticker: the notices asked with the jackpots (getTourNotice) scroll by, naming the winner,
        // the machine (by its short id) and the prize.
        [Fact]
        public void TheLobbyTickerShowsTheTournamentNotices()
        {
            using (GameRun run = new GameRun())
            {
                // Forty seconds is enough for the jackpot ask, and getTourNotice must be posted
                // only once with it.
                run.Do("wait 40");
                Assert.Single(Social.Posts(run, "getTourNotice"));
                string screen = run.Screen();
                Assert.Contains("Camera/RaceMove/JackPotStr: Ann won the tournament on IcePrincess!", screen);
                Assert.Contains("Camera/RaceMove/JackPotBonus: 20,000 COINS", screen);
            }
        }
    }
}
