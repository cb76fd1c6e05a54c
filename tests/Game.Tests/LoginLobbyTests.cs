using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start and the guest login, the lobby and its machine pages, entering a machine and going back.
    public class LoginLobbyTests
    {
        // A second start, past the first start's tutorial: the guest's Facebook offer closed, the lobby up.
        static GameRun Lobby(System.Action<GameRun> prepare = null)
        {
            // The first start runs its tutorial in the 10 seconds. Restart gives the second start,
            // and OnClickClose closes its Facebook offer.
            GameRun run = new GameRun(prepare);
            run.Do("wait 10");
            run.Restart();
            run.Do("wait 8", "tap OnClickClose", "wait 3");
            Assert.Equal("Scence", Application.loadedLevelName);
            return run;
        }

        static MissionDB Missions { get { return GameRun.Control.m_DBMgr.m_MissionDB; } }

        // The centered lobby page, as UICenterOnChild holds it ("MissionGroup_<page>").
        static string Page { get { return GameRun.Find("Groups").GetComponent<UICenterOnChild>().centeredObject.name; } }

        // A first start checks the version, logs in as a guest and opens the lobby with the server's player; the
        // next start sends the id the server gave and offers the Facebook login on the way to the lobby.
        [Fact]
        public void AFirstStartLogsInAsAGuestAndTheNextSendsTheServersId()
        {
            using (GameRun run = new GameRun())
            {
                string screen = run.Do("wait 10", "screen");

                Assert.Equal("Scence", Application.loadedLevelName);
                // "\b" around the number keeps id=0 from matching a longer id; the first start
                // sends 0.
                Assert.Matches(@"loading2 [^\n]*\bid=0\b", run.ServerLog.ToString());
                LevelDB lv = GameRun.Control.m_DBMgr.m_LvDB;
                Assert.Equal(50000L, lv.V_GetNowPoint);
                Assert.Equal(1, lv.V_Level);
                Assert.Equal("10001", GameRun.Control.m_DBMgr.m_SettingDB.V_UsedUserId);
                Assert.Equal(EM_AccoutStyle.Guest, GameRun.Control.m_DBMgr.m_SettingDB.V_FBState);
                // The web URL is built from the test server's address, so every request in these
                // tests goes to it.
                Assert.Equal("http://" + run.Player.ServerAddress + "/slot/", GameRun.Control.m_WebHelper.V_WebUrl);
                Assert.Contains("label  Camera/LvExpShow/LvNum: 1", screen);

                // The log's length before the restart, so the match below sees only the second
                // start's requests.
                int before = run.ServerLog.ToString().Length;
                run.Restart();
                screen = run.Do("wait 1", "screen");
                Assert.Contains("label  Camera/InitPanel/LoadingNum: Welcome to the demo casino", screen);
                screen = run.Do("wait 7", "screen");
                // 10001 is the id the first start was given by the server.
                Assert.Matches(@"loading2 [^\n]*\bid=10001\b", run.ServerLog.ToString().Substring(before));
                Assert.Contains("label  Camera/alertCamera/FacebookLogin(Clone)/FBNum1: 5,000", screen);

                screen = run.Do("tap OnClickClose", "wait 3", "screen");
                Assert.Equal("Scence", Application.loadedLevelName);
                Assert.Contains("label  Camera/TopBar/GoldNum: $50,000", screen);
            }
        }

        // The save file: an old le.ach of 22 fields gets the five newer fields inserted after the account's seven, so
        // its user id and sound switch still hold (the id goes to the version check); it is written back whole, with
        // the id the server gave.
        [Fact]
        public void AnOldSaveFileKeepsItsAccountAndSoundAndIsWrittenBackWhole()
        {
            using (GameRun run = new GameRun(r =>
            {
                Directory.CreateDirectory(Path.Combine(r.Data, "persistent"));
                // Seven account fields and 15 zeros make the old 22-field line. The fourth field,
                // 777, is the user id.
                File.WriteAllText(Path.Combine(r.Data, "persistent", "le.ach"), "0,0,1,777,0,0,0" + string.Concat(Enumerable.Repeat(",0", 15)) + "\n");
            }))
            {
                // Read before any wait: the sound switch comes from the file itself.
                Assert.Equal(0, GameRun.Control.m_DBMgr.m_SettingDB.V_Sound);
                run.Do("wait 10");

                // The old file's id is sent at the version check.
                Assert.Matches(@"loading2 [^\n]*\bid=777\b", run.ServerLog.ToString());
                string[] saved = File.ReadAllText(Path.Combine(run.Data, "persistent", "le.ach")).Trim().Split(',');
                // 22 old fields plus the five newer ones: 27 fields.
                Assert.Equal(27, saved.Length);
                // The first three fields are kept; the id 777 is replaced with the server's 10001.
                Assert.Equal(new[] { "0", "0", "1", "10001" }, saved.Take(4));
            }
        }

        // The lobby shows the player's coins, level and exp, and the machines in pages of six; the arrows turn
        // the pages (the list of 12 is shown twice round, so the pages go round), the dot follows, and only the page
        // in view takes taps.
        [Fact]
        public void TheLobbyShowsThePlayerAndTurnsItsMachinePages()
        {
            using (GameRun run = Lobby())
            {
                string screen = run.Screen();
                Assert.Contains("label  Camera/TopBar/GoldNum: $50,000", screen);
                Assert.Contains("label  Camera/LvExpShow/LvNum: 1", screen);
                Assert.Contains("label  Camera/LvExpShow/ExpNum: 0%", screen);
                Assert.Contains("label  Camera/MissionPanel/Groups/MissionGroup_1/Mission_11/UnLockInfo: 2", screen);
                // 12 machines shown twice round: 24 entries, four pages of six.
                Assert.Equal(24, Missions.V_MissionNum);
                // Index 12 is the same object as index 0, not a copy.
                Assert.Same(Missions.F_GetChapterInfoByIndex(0), Missions.F_GetChapterInfoByIndex(12));
                // The dot is the last child of ScenceSelect.
                Transform dot = GameRun.Find("ScenceSelect").transform.Cast<Transform>().Last();
                Vector3 firstDot = dot.localPosition;

                run.Do("tap OnClickDown", "wait 2");

                Assert.Equal("MissionGroup_1", Page);
                Assert.NotEqual(firstDot, dot.localPosition);
                // Page 3 does not exist yet while page 1 is in view; it turns up once the pages go
                // round.
                Assert.Null(GameRun.Find("MissionGroup_3"));
                // Mission_0 sits on page 0, out of view, so its tap is refused.
                Assert.Contains("its collider is off", run.Do("tap Mission_0"));
                Assert.True(GameRun.Find("Mission_6").GetComponent<Collider>().enabled);

                // Going up twice from page 1 passes page 0 and goes round to page 3.
                run.Do("tap OnClickUp", "wait 2", "tap OnClickUp", "wait 2");

                Assert.Equal("MissionGroup_3", Page);
                Assert.Equal(-967f, GameRun.Find("MissionGroup_3").transform.localPosition.x);
            }
        }

        // The new player's tutorial in the lobby: the welcome gift (root/gift) is added to the tutorial's coins, then
        // the hand points at the first machine, the built-in tutorial machine, which enters without a download.
        [Fact]
        public void TheNewPlayersTutorialGivesTheGiftAndPointsAtTheFirstMachine()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 16");
                // The hand appears only after the gift is collected.
                Assert.Null(GameRun.Find("Camera/MissionPanel/Groups/MissionGroup_0/Mission_0/Hand"));

                string screen = run.Do("tap OnClickCollectCoins", "wait 12", "screen");

                Assert.Contains("label  Camera/TopBar/GoldNum: $7,000", screen);
                Assert.NotNull(GameRun.Find("Camera/MissionPanel/Groups/MissionGroup_0/Mission_0/Hand"));

                run.Do("tap Mission_0", "wait 8");

                // The whole log is searched: the tutorial machine never asks for a pack.
                Assert.DoesNotContain("/packs/", run.ServerLog.ToString());
                Assert.Equal("Game", Application.loadedLevelName);
                Assert.Equal("IcePrincess", GameRun.Control.m_DBMgr.m_slotsDB.V_NowMission.name);
            }
        }

        // The lobby's level panel: a tap on the level asks getPlayerWins and shows the next level's exp, bonus and bet.
        [Fact]
        public void TheLevelPanelShowsTheNextLevel()
        {
            using (GameRun run = Lobby())
            {
                string screen = run.Do("tap LvExpShow", "wait 1", "screen");

                Assert.Contains("getPlayerWins -> replies/getPlayerWins.xml", run.ServerLog.ToString());
                Assert.Contains("label  Camera/LvExpShow/CountLevel/TitleLab: Level 2", screen);
                Assert.Contains("label  Camera/LvExpShow/CountLevel/LabExp: 1,000", screen);
                Assert.Contains("label  Camera/LvExpShow/CountLevel/LabBonus: 5,000", screen);
            }
        }

        // The lobby's harmless mistake: a locked machine (s@io=0) shakes its lock; nothing downloads, opens or loads.
        [Fact]
        public void ALockedMachineShakesItsLockAndOpensNothing()
        {
            using (GameRun run = Lobby())
            {
                // Only requests after this length count, so downloads made while the lobby started
                // are left out.
                int before = run.ServerLog.ToString().Length;

                run.Do("tap Mission_11", "wait 3");

                Assert.NotNull(GameRun.Find("Camera/MissionPanel/Groups/MissionGroup_1/Mission_11/LockAnim(Clone)"));
                Assert.DoesNotContain("/packs/", run.ServerLog.ToString().Substring(before));
                Assert.False(GameRun.Control.m_AlertMgr.F_IsHasAlert());
                // -1: no machine is waiting to be entered.
                Assert.Equal(-1, Missions.V_WantEnterMission);
                Assert.Equal("Scence", Application.loadedLevelName);
            }
        }

        // MissionDB.SlotsInfo_CallBack fills the last page with empty boxes whatever the count (its loop reads the
        // growing count), and shows one or two pages' worth three or two times round; a reply without slots leaves the
        // list as it was, and a group without machines is passed over.
        [Fact]
        public void AnyMachineCountFillsWholePages()
        {
            using (GameRun run = Lobby())
            {
                string shipped = File.ReadAllText(Path.Combine(run.Replies, "loading2.xml"));
                // Each pair is {machines sent, entries expected}. 1 fills one page of six, shown
                // three times: 18. 4 also gives 18. 7 fills two pages, twice round: 24. 13 fills
                // three pages, shown once: 18.
                foreach (int[] c in new[] { new[] { 1, 18 }, new[] { 4, 18 }, new[] { 7, 24 }, new[] { 13, 18 } })
                {
                    string xml = Regex.Replace(shipped, @"<slots type=""0"">.*</slots>", m =>
                    {
                        string[] s = Regex.Matches(m.Value, @"<s [^>]*/>").Select(x => x.Value).ToArray();
                        // The shipped s entries are reused in turn. Each copy gets its own i and
                        // sid 2000+i, so no two copies share an index or sid.
                        return "<slots type=\"0\">" + string.Concat(Enumerable.Range(0, c[0]).Select(i =>
                            Regex.Replace(Regex.Replace(s[i % s.Length], @"\bi=""\d+""", "i=\"" + i + "\""), @"\bsid=""\d+""", "sid=\"" + (2000 + i) + "\""))) + "</slots>";
                    }, RegexOptions.Singleline).Replace("{server}", run.Player.ServerAddress);

                    Missions.SlotsInfo_CallBack(xml);

                    Assert.Equal(c[1], Missions.V_MissionNum);
                    // IsCome is false on the last machine sent and true on the last entry, an
                    // empty box.
                    Assert.False(Missions.F_GetChapterInfoByIndex(c[0] - 1).IsCome);
                    Assert.True(Missions.F_GetChapterInfoByIndex(c[1] - 1).IsCome);
                }

                // The count is still 18 from the last loop pass, with 13 machines.
                Missions.SlotsInfo_CallBack("<root></root>");
                Assert.Equal(18, Missions.V_MissionNum);

                // An empty type 1 group before the machines' group leaves the shipped 24.
                Missions.SlotsInfo_CallBack(shipped.Replace("<slots type=\"0\">", "<slots type=\"1\"></slots><slots type=\"0\">").Replace("{server}", run.Player.ServerAddress));
                Assert.Equal(24, Missions.V_MissionNum);
            }
        }

        // A machine's pack downloads on the first tap; the second enters through the "test" scene to the
        // loading screen with its bet buttons; a locked bet's cover takes its tap and shows its level, an open bet opens
        // "Game" with the pack loaded; back goes to the lobby and unloads the pack.
        [Fact]
        public void AMachineDownloadsThenEntersAtTheChosenBetAndBackUnloadsItsPack()
        {
            using (GameRun run = Lobby())
            {
                run.Do("tap Mission_1", "wait 1");

                Assert.Contains("GET /packs/FairyCrystal.assetbundle -> packs/FairyCrystal/", run.ServerLog.ToString());
                // The pack is saved under persistent/ms, and the lobby stays up after the first
                // tap.
                Assert.True(File.Exists(Path.Combine(run.Data, "persistent", "ms", "FairyCrystal.assetbundle")));
                Assert.Equal("Scence", Application.loadedLevelName);

                string screen = run.Do("tap Mission_1", "wait 3", "screen");

                Assert.Contains("label  DataMgr/LoadingObj/LoadingObjFather/NewLoadingResBag/ClickBetLable1: PLAY 12,500", screen);
                Assert.Contains("label  DataMgr/LoadingObj/LoadingObjFather/NewLoadingResBag/Lock3/Level: 5", screen);
                Assert.True(GameRun.Control.m_ResHelper.F_IsLoadResPack("FairyCrystal"));

                // The tap on the locked bet 3 is taken by its cover, and the machine is not
                // entered.
                Assert.Contains("NewLoadingResBag/Unlock3: UNLOCKS AT LEVEL 5", run.Do("tap ClickBet3", "wait 1", "screen"));
                run.Do("tap ClickBet1", "wait 8");

                Assert.Equal("Game", Application.loadedLevelName);
                Assert.Equal("FairyCrystal", GameRun.Control.m_DBMgr.m_slotsDB.V_NowMission.name);
                Assert.Equal(500f, GameRun.Control.m_DBMgr.m_LvDB.V_UseBet);
                Assert.Equal(-1, Missions.V_WantEnterMission);

                run.Do("tap OnClickBackChapter", "wait 8");

                Assert.Equal("Scence", Application.loadedLevelName);
                // Going back unloads the pack that entering loaded.
                Assert.False(GameRun.Control.m_ResHelper.F_IsLoadResPack("FairyCrystal"));
            }
        }

        // Back in the lobby from a machine of the second page, the lobby shows that page and its arrows turn on from
        // it (the page shown is told before the arrows' script listens).
        [Fact]
        public void BackFromAMachineTheLobbyShowsItsPageAndTurnsOnFromIt()
        {
            using (GameRun run = Lobby())
            {
                // The machine is entered from page 1.
                run.Do("tap OnClickDown", "wait 2", "tap Mission_7", "wait 1", "tap Mission_7", "wait 8");
                Assert.Equal("Game", Application.loadedLevelName);
                Assert.Equal(EM_SlotPanelType.ThreeThreeThree, GameRun.Control.m_DBMgr.m_slotsDB.V_SlotPanel);

                run.Do("tap OnClickBackChapter", "wait 8");
                Assert.Equal("MissionGroup_1", Page);

                // Down from page 1 gives page 2, not page 1.
                run.Do("tap OnClickDown", "wait 2");
                Assert.Equal("MissionGroup_2", Page);
                Assert.True(GameRun.Find("Mission_12").GetComponent<Collider>().enabled);
            }
        }

        // The unlock popup after a level-up (getSlotLvlUp's openLevel): play, for a machine whose pack isn't there,
        // goes to the lobby page that holds it; once its pack is there, play enters the machine.
        [Fact]
        public void TheUnlockPopupPlaysTheMachineOrShowsItsLobbyPage()
        {
            using (GameRun run = Lobby())
            {
                run.Do("tap Mission_2", "wait 1", "tap Mission_2", "wait 8");
                Assert.Equal("Game", Application.loadedLevelName);

                // Called directly, so the level-up sets V_LvUpOpenMission without a spin.
                GameRun.Control.m_DBMgr.m_LvDB.F_GetUserCanLevelUp();
                run.Do("wait 1");
                Assert.Equal("ThreePanda", GameRun.Control.m_DBMgr.m_LvDB.V_LvUpOpenMission);
                Assert.False(Missions.F_GetChapterInfoByName("ThreePanda").islcok);
                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnLockNewMissionNew, string.Empty, GameRun.Find("LinePanel"), "CloseOpenNewMission");
                run.Do("wait 1");
                Assert.NotNull(GameRun.Find("UnLockNewMissionNew(Clone)"));

                // ThreePanda's pack is not under persistent/ms yet, so play goes to its lobby
                // page.
                run.Do("tap OnClickToPlay", "wait 8");

                Assert.Equal("Scence", Application.loadedLevelName);
                Assert.Equal("MissionGroup_1", Page);

                // The pack is fetched straight into persistent/ms, where the game keeps downloaded
                // packs. The next play then finds it there.
                using (System.Net.Http.HttpClient http = new System.Net.Http.HttpClient())
                    File.WriteAllBytes(Path.Combine(run.Data, "persistent", "ms", "ThreePanda.assetbundle"),
                        http.GetByteArrayAsync("http://" + run.Player.ServerAddress + "/packs/ThreePanda.assetbundle").Result);
                run.Do("tap Mission_8", "wait 1", "tap Mission_8", "wait 8");
                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.UnLockNewMissionNew, string.Empty, GameRun.Find("LinePanel"), "CloseOpenNewMission");
                run.Do("wait 1", "tap OnClickToPlay", "wait 10");

                Assert.Equal("Game", Application.loadedLevelName);
                Assert.Equal("ThreePanda", GameRun.Control.m_DBMgr.m_slotsDB.V_NowMission.name);
                Assert.Equal(EM_SlotPanelType.FourToFive, GameRun.Control.m_DBMgr.m_slotsDB.V_SlotPanel);
            }
        }
    }
}
