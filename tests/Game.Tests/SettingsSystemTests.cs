/*
 * Drives the running game through GameRun scripts of taps and waits, then checks the screen dump,
 * the server log, the lines the engine writes to standard error and the comma-separated save file,
 * covering the gear menu and game settings, the system, update and download popups, the popup
 * queue, the inbox dot, the movie popup, the Facebook account button and the rating reward. Each
 * test owns one GameRun in a using block, so the game is torn down when the test ends. Tests that
 * read OpenURL, SendEmail or FB lines open a Log first, so it is disposed after the game and
 * captures its whole output. Most tests end by asserting that the engine counted no exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The lobby's gear menu, the game settings and their save files, the info and system popups, the popup
    // queue, the sounds.
    public class SettingsSystemTests
    {
        // The lines the engine logs to standard error ([OpenURL], [SendEmail], [Quit], [FB] ...) while a test runs.
        sealed class Log : IDisposable
        {
            /// <summary>
            /// Captured during construction, before the constructor swaps the writer, so Dispose
            /// can put back whatever standard error was before.
            /// </summary>
            readonly TextWriter m_Old = Console.Error;
            readonly StringWriter m_Text = new StringWriter();
            public Log() { Console.SetError(m_Text); }
            /// <summary>
            /// Rebuilt from the whole buffer on each access, so it sees everything written so far;
            /// the '\r' trim lets exact matches such as Assert.Contains work with either line
            /// ending, and a trailing newline leaves an empty last entry.
            /// </summary>
            public List<string> Lines { get { return m_Text.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToList(); } }
            /// <summary>
            /// Console.SetError is process-wide, so until this runs every write to standard error
            /// lands in this buffer.
            /// </summary>
            public void Dispose() { Console.SetError(m_Old); }
        }

        // The looping sounds that play now (the scenes' music), by clip name.
        static List<string> Music()
        {
            // Only sources that loop, are playing and hold a clip count, so one-shot effects are
            // left out; an empty list means no music plays, as after the sound switch is turned
            // off.
            return GameRun.Control.m_SoundMgr.GetComponents<AudioSource>().Where(s => s.loop && s.isPlaying && s.clip != null).Select(s => s.clip.name).ToList();
        }

        static string[] SaveFields(GameRun run)
        {
            // The save file under the run's data folder is read fresh on each call; the trim drops
            // a leading byte-order mark and line breaks so the first and last fields compare
            // exactly, and the tests then pick fields by position (0, 1, 2, 5, 6, 11, 24).
            return File.ReadAllText(Path.Combine(run.Data, "persistent", "le.ach")).Trim('\uFEFF', '\n', '\r').Split(',');
        }

        /// <summary>
        /// The sound, notification and touch-spin switches change the screen, the music, the effect
        /// setting and the save file at once, and a restart on the same data reads them all back.
        /// </summary>
        [Fact]
        public void TheGameSettingsAreKeptAcrossASecondStart()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8");
                Assert.Equal(new[] { "BGSound" }, Music());

                // The same handler name is tapped twice: the first opens the lobby's gear menu,
                // the second the menu's game-settings choice.
                run.Do("tap OnClickSetting", "wait 1", "tap OnClickSetting", "wait 1");
                Assert.Null(GameRun.Find("SettingPanel"));   // the menu shrank and closed behind the popup
                string screen = run.Screen();
                Assert.Contains("SettingGame(Clone)/SoundStr: On", screen);
                Assert.Contains("SettingGame(Clone)/NotifStr: On", screen);
                Assert.Contains("SettingGame(Clone)/TouchSpinStr: Off", screen);
                Assert.Contains("SettingGame(Clone)/AccountStr: Guest ID:10001", screen);

                // All three switches are tapped before one short wait, so each one toggles once
                // from its first-start value.
                screen = run.Do("tap OnClickSound", "tap OnClickNotif", "tap OnClickTouchSpin", "wait 0.1", "screen");
                Assert.Contains("sprite Camera/alertCamera/SettingGame(Clone)/SoundBG: SetOf", screen);
                Assert.Contains("SettingGame(Clone)/SoundStr: Off", screen);
                Assert.Contains("SettingGame(Clone)/NotifStr: Off", screen);
                Assert.Contains("SettingGame(Clone)/TouchSpinStr: On", screen);
                Assert.Empty(Music());
                Assert.Equal(0, GameRun.Control.m_DBMgr.m_SettingDB.V_Effect);
                // Fields 1 and 2 both follow the sound switch: off writes "0","0" here, and
                // turning it on again after the restart writes "1","1".
                Assert.Equal(new[] { "0", "0" }, SaveFields(run).Skip(1).Take(2));
                // Touch-spin is read from the phone helper, not the settings data, so this also
                // checks that the switch reaches it.
                Assert.True(GameRun.Control.m_PhoneHelper.IfTouchSpin);
                run.Do("tap OnClickClose", "wait 1");
                Assert.Null(GameRun.Find("SettingGame(Clone)"));

                // The restart keeps the data folder, so the second start loads the save file
                // written above.
                run.Restart();
                run.Do("wait 8", "tap OnClickClose", "wait 8");   // the second start's Facebook offer, then the lobby
                Assert.Equal("Scence", Application.loadedLevelName);
                Assert.Empty(Music());
                // The effect volume is 0 straight after the restart, before any settings popup
                // opens, so it comes from the loaded save file.
                Assert.Equal(0f, GameRun.Control.m_SoundMgr.V_EffSoundVolume);
                Assert.True(GameRun.Control.m_PhoneHelper.IfTouchSpin);
                screen = run.Do("tap OnClickSetting", "wait 1", "tap OnClickSetting", "wait 1", "screen");
                Assert.Contains("SettingGame(Clone)/SoundStr: Off", screen);
                Assert.Contains("SettingGame(Clone)/NotifStr: Off", screen);
                Assert.Contains("SettingGame(Clone)/TouchSpinStr: On", screen);

                // A single tap brings the lobby music back and rewrites both sound fields.
                run.Do("tap OnClickSound", "wait 0.1");
                Assert.Equal(new[] { "BGSound" }, Music());
                Assert.Equal(new[] { "1", "1" }, SaveFields(run).Skip(1).Take(2));
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The gear menu's choices open what they name, and the menu shrinks and closes behind each; the lobby's help
        // button opens Contact us, whose mail goes to the support address.
        [Fact]
        public void TheGearMenuOpensRateAboutAndQuitAndContactUsMailsTheSupport()
        {
            // Opened before the game so its start-up output is captured too; disposed last, after
            // the game shuts down.
            using (Log log = new Log())
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8", "tap OnClickSetting", "wait 1");
                // "RATE US" is the label when the version check carries a store address; without
                // one it reads PIGGY.
                Assert.Contains("label  Camera/SettingPanel/RateUsLab: RATE US", run.Screen());

                run.Do("tap OnClickRate", "wait 1");
                // The entry must equal a whole logged line, so the address has to match exactly.
                Assert.Contains("[OpenURL] market://details?id=com.example.slots", log.Lines);
                Assert.Null(GameRun.Find("SettingPanel"));

                string screen = run.Do("tap OnClickSetting", "wait 1", "tap OnClickAbout", "wait 1", "screen");
                Assert.Contains("label  Camera/alertCamera/AboutUs(Clone)/CopyInfo: Version 1\\nCopyright (C) Slots. All rights reserved.", screen);
                // Three taps before one wait: the two link buttons log their addresses, then the
                // close reports Cancel to the alert manager.
                run.Do("tap OnClickFBLike", "tap OnClickSupport", "tap OnClickClose", "wait 1");
                Assert.Contains("[OpenURL] http://www.facebook.example/slots/like", log.Lines);
                Assert.Contains("[OpenURL] http://support.example", log.Lines);
                Assert.Equal(EM_AlertRetVal.Cancel, GameRun.Control.m_AlertMgr.V_getLastAlertRetVal);

                run.Do("tap OnClickAbout", "wait 1", "tap OnClickEmail", "tap OnClickClose", "wait 1");   // the lobby's help button
                Assert.Contains("[SendEmail] support@mail.example Feedback 10001_1_21345_v1_1", log.Lines);

                run.Do("tap OnClickSetting", "wait 1", "tap OnClickQuit", "wait 1");
                // The OldQuit child marks which variant of the quit confirm opened.
                Assert.NotNull(GameRun.Find("Camera/alertCamera/QuitConfirm(Clone)/OldQuit"));
                run.Do("tap OnClickYes", "wait 0.1");
                // Yes records a quit request with the engine, which the test reads instead of the
                // process ending.
                Assert.True(Engine.QuitRequested);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // Checked mistake: a check-version reply without a store address: the menu offers the piggy bank instead.
        [Fact]
        public void WithoutAStoreAddressRateOpensThePiggyBank()
        {
            // The attribute, with its leading space, is cut from the check-version reply before
            // the game starts, so the first check already lacks it.
            using (Log log = new Log())
            using (GameRun run = new GameRun(r => r.Edit("loading2", " rate=\"market://details?id=com.example.slots\"", "")))
            {
                string screen = run.Do("wait 8", "tap OnClickSetting", "wait 1", "screen");
                Assert.Contains("label  Camera/SettingPanel/RateUsLab: PIGGY", screen);

                run.Do("tap OnClickRate", "wait 1");
                Assert.NotNull(GameRun.Find("PigCoins(Clone)"));
                // No line may start with the OpenURL tag at all, so the piggy-bank path opens no
                // address of any kind.
                Assert.DoesNotContain(log.Lines, l => l.StartsWith("[OpenURL]"));
            }
        }

        // The system error popup with its retry: a version check answered with an error shows "connection lost"
        // (99994) and its close checks again; in the lobby a post that fails shows 99999 and its close posts again.
        [Fact]
        public void TheSystemErrorPopupRetriesTheVersionCheckAndALostPost()
        {
            // Keeps what Edit returns and replies it again later, so the retried check gets the
            // normal reply.
            string shipped = null;
            // Replacing the element's start adds an error element and renames the game element, so
            // this reply carries no game version.
            using (GameRun run = new GameRun(r => shipped = r.Edit("loading2", "<game version", "<error id=\"1001\" msg=\"Down for maintenance\" btn=\"OK\"/><x version")))
            {
                string screen = run.Do("wait 4", "screen");
                Assert.Contains("label  Camera/alertCamera/GameSysErr(Clone)/TitleLab: Connection Lost", screen);
                Assert.Contains("label  Camera/alertCamera/GameSysErr(Clone)/InfoLab: Please check your network connection and try again.", screen);
                Assert.Contains("label  Camera/alertCamera/GameSysErr(Clone)/BtnLab: Retry", screen);
                // The popup shows the generic connection-lost text while the error's msg is kept
                // as the maintenance text.
                Assert.Equal("Down for maintenance", GameRun.Control.m_PhoneHelper.V_MaintainText);

                run.Reply("loading2", shipped);
                run.Do("tap OnClickClose", "wait 8");
                // Exactly two check requests: the first and the one the popup's close sent again.
                Assert.Equal(2, run.ServerLog.ToString().Split('\n').Count(l => l.StartsWith("loading2 ")));
                Assert.Equal("Scence", Application.loadedLevelName);

                // The address is saved so it can be restored before the retry; port 1 on the
                // loopback address makes the post fail.
                string url = GameRun.Control.m_WebHelper.V_WebUrl;
                string answer = null;
                GameRun.Control.m_WebHelper.V_WebUrl = "http://127.0.0.1:1/slot/";
                GameRun.Control.m_WebHelper.F_PostInfoGetResult("getNews", null, xml => answer = xml);
                screen = run.Do("wait 1", "screen");
                Assert.Contains("label  Camera/alertCamera/GameSysErr(Clone)/TitleLab: Connection Lost", screen);
                // The callback is not called while the post has failed; it waits for the retry.
                Assert.Null(answer);

                // Restored before the close, so the post it sends again reaches the server and
                // fills the answer.
                GameRun.Control.m_WebHelper.V_WebUrl = url;
                run.Do("tap OnClickClose", "wait 1");
                Assert.Null(GameRun.Find("GameSysErr(Clone)"));
                Assert.Contains("<news index=\"1\"", answer);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The update prompt: a newer version in the check's reply asks at the start (Yes opens the new address, No
        // goes on to the lobby); a machine that needs a newer version asks when tapped.
        [Fact]
        public void TheUpdatePromptOpensTheNewVersionOrLetsThePlayerGoOn()
        {
            using (Log log = new Log())
            using (GameRun run = new GameRun(r =>
            {
                // The release text is split at '_': the info label shows only the part after it.
                r.Edit("loading2", "<game version=\"1.0\"", "<game version=\"2.0\" release=\"New machines_Version 2.0 brings three new machines!\" newurl=\"market://details?id=com.example.slots.v2\"");
                // The machine's sv attribute goes from 1.0 to 2.0 in all three replies that carry
                // it, so the machine asks for the newer version whichever reply the lobby reads.
                foreach (string action in new[] { "loading2", "getSlotDynamicInfo", "getSlotInfo" })
                    r.Edit(action, "sv=\"1.0\" rq=\"0\" rs=\"20000\" res=\"FairyCrystal.assetbundle\"", "sv=\"2.0\" rq=\"0\" rs=\"20000\" res=\"FairyCrystal.assetbundle\"");
            }))
            {
                string screen = run.Do("wait 4", "screen");
                // The Second child marks the start-up variant of the prompt; a tapped machine
                // shows First with other texts.
                Assert.NotNull(GameRun.Find("Camera/alertCamera/NeedUpdateVer(Clone)/Second"));
                Assert.Contains("label  Camera/alertCamera/NeedUpdateVer(Clone)/InfoLab: Version 2.0 brings three new machines!", screen);
                Assert.Contains("label  Camera/alertCamera/NeedUpdateVer(Clone)/NoBtnLab: Continue", screen);

                run.Do("tap OnClickYes", "wait 0.1");
                Assert.Contains("[OpenURL] market://details?id=com.example.slots.v2", log.Lines);
                // Yes opens the new address but leaves the prompt up and the scene unchanged, so
                // No can still be tapped after it.
                Assert.Equal("UserLogin", Application.loadedLevelName);

                run.Do("tap OnClickNo", "wait 8");
                Assert.Equal("Scence", Application.loadedLevelName);

                screen = run.Do("tap Mission_1", "wait 1", "screen");
                Assert.NotNull(GameRun.Find("Camera/alertCamera/NeedUpdateVer(Clone)/First"));
                Assert.Contains("label  Camera/alertCamera/NeedUpdateVer(Clone)/InfoLab: This machine needs the latest version of the game. Update now?", screen);
                Assert.Contains("label  Camera/alertCamera/NeedUpdateVer(Clone)/NoBtnLab: Later", screen);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // A machine tapped while another one downloads asks to confirm its own download (Yes starts it); the machine
        // that downloads, tapped again, shows the progress popup.
        [Fact]
        public void AMachineTappedDuringADownloadAsksToConfirmAndTheDownloadingOneShowsItsProgress()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8");
                // The three taps land in one frame, before any wait, so the later tap finds a
                // download still running; the asked machine's pack is not fetched until Yes.
                string screen = run.Do("tap Mission_2", "tap Mission_3", "tap Mission_2", "wait 0.2", "screen");   // one frame
                Assert.Contains("label  Camera/alertCamera/ConfireDownLoad(Clone)/TitleLab: Download", screen);
                Assert.Contains("label  Camera/alertCamera/ConfireDownLoad(Clone)/InfoLab: BeautifulOutlaws needs to download its resources first. Download now?", screen);
                Assert.DoesNotContain("GET /packs/BeautifulOutlaws", run.ServerLog.ToString());

                screen = run.Do("tap OnClickYes", "wait 0.5", "screen");
                Assert.Contains("GET /packs/BeautifulOutlaws.assetbundle", run.ServerLog.ToString());
                Assert.Contains("label  Camera/alertCamera/DownLoadInfo(Clone)/TitleLab: Downloading", screen);
                // Any percentage passes, since the progress shown depends on timing.
                Assert.Matches(@"DownLoadInfo\(Clone\)/InfoLab: Downloading\.\.\. \d+%", screen);

                run.Do("tap OnClickClose", "wait 0.5");
                // Closing the progress popup leaves nothing queued while the download goes on.
                Assert.False(GameRun.Control.m_AlertMgr.F_IsHasAlert());
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        /// <summary>
        /// Receives popup results: its GameObject and the method name "OnClosed" are passed to
        /// F_ShowAlert, so the method must keep that name and its one EM_AlertRetVal parameter.
        /// </summary>
        sealed class Caller : MonoBehaviour
        {
            /// <summary>
            /// Holds each reported result in call order, so the tests can check both how many
            /// closes were heard and which value each gave.
            /// </summary>
            public readonly List<EM_AlertRetVal> Closed = new List<EM_AlertRetVal>();
            void OnClosed(EM_AlertRetVal val) { Closed.Add(val); }
        }

        // The harmless mistake: the same popup opened twice with the same parameter is queued once (the lobby's help
        // button tapped twice gives one Contact us). The queue shows one popup at a time, in order, a popup with
        // another parameter is queued again, the caller hears how each closed, and a style without a prefab is refused.
        [Fact]
        public void ThePopupQueueShowsOneAtATimeAndTakesTheSamePopupWithTheSameParameterOnce()
        {
            using (GameRun run = new GameRun())
            {
                // Both taps come before any wait, so the second repeats the queued popup with the
                // same parameter and is dropped.
                run.Do("wait 8", "tap OnClickAbout", "tap OnClickAbout", "wait 0.5");
                Assert.Single(Engine.SceneObjects(), g => g.name == "ContactUs(Clone)");
                run.Do("tap OnClickClose", "wait 0.5");
                Assert.Null(GameRun.Find("ContactUs(Clone)"));
                Assert.False(GameRun.Control.m_AlertMgr.F_IsHasAlert());

                AlertManager alerts = GameRun.Control.m_AlertMgr;
                Caller caller = new GameObject("Caller").AddComponent<Caller>();
                // The text is split at '^' into the title and the info label.
                Assert.True(alerts.F_ShowAlert(EM_AlertStyle.MessageBox, "Gift Sent^Your gift has been sent.", caller.gameObject, "OnClosed"));
                // The duplicate still returns true although only one copy is queued.
                Assert.True(alerts.F_ShowAlert(EM_AlertStyle.MessageBox, "Gift Sent^Your gift has been sent.", caller.gameObject, "OnClosed"));
                Assert.True(alerts.F_ShowAlert(EM_AlertStyle.MessageBox, "Send Failed^Please try again.", caller.gameObject, "OnClosed"));
                string screen = run.Do("wait 0.5", "screen");
                Assert.Contains("label  Camera/alertCamera/MessageBox(Clone)/TitleLab: Gift Sent", screen);
                Assert.Contains("label  Camera/alertCamera/MessageBox(Clone)/InfoLab: Your gift has been sent.", screen);
                Assert.Single(Engine.SceneObjects(), g => g.name == "MessageBox(Clone)");

                screen = run.Do("tap OnClickClose", "wait 0.5", "screen");
                // The first close reports Cancel, and the next popup shown is the one with the
                // other text, since the duplicate was not kept.
                Assert.Equal(new[] { EM_AlertRetVal.Cancel }, caller.Closed);
                Assert.Contains("label  Camera/alertCamera/MessageBox(Clone)/TitleLab: Send Failed", screen);

                run.Do("tap OnClickClose", "wait 0.5");
                Assert.Equal(2, caller.Closed.Count);
                Assert.Null(GameRun.Find("MessageBox(Clone)"));
                Assert.False(alerts.F_IsHasAlert());

                // Refused at once, returning false, and nothing is queued or shown after a wait.
                Assert.False(alerts.F_ShowAlert(EM_AlertStyle.RaceEndOnly));
                run.Do("wait 0.5");
                Assert.False(alerts.F_IsHasAlert());
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The gear menu's inbox dot: on while the inbox was never opened, off once it was opened after the newest news,
        // on again for news newer than that; news without a time never counts as new (and breaks nothing).
        [Fact]
        public void TheInboxDotShowsNewsNewerThanTheLastOpenedInbox()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8", "tap OnClickSetting", "wait 1");
                SettingSelPanel_pre menu = GameRun.Find("SettingPanel").GetComponent<SettingSelPanel_pre>();
                SettingDB setting = GameRun.Control.m_DBMgr.m_SettingDB;
                // Field 11 holds the time the inbox was last opened; all zeros means it never was.
                Assert.Equal("0_0_0_0_0_0", SaveFields(run)[11]);
                Assert.True(menu.IsNewInBox.enabled);

                string screen = run.Do("tap OnClickInBox", "wait 1", "screen");
                Assert.Contains("label  Camera/alertCamera/InBoxInfo(Clone)/ListRoot/new_0/Title: Welcome!", screen);
                // Opening the inbox writes the time as six underscore-joined numbers, the same as
                // the settings' V_NewsTime.
                Assert.Matches(@"^\d+_\d+_\d+_\d+_\d+_\d+$", SaveFields(run)[11]);
                Assert.Equal(setting.V_NewsTime, SaveFields(run)[11]);
                run.Do("tap OnClickClose", "wait 0.5", "tap OnClickSetting", "wait 1");
                Assert.False(menu.IsNewInBox.enabled);
                // The menu closes behind this choice, so the next gear tap reopens it and
                // reevaluates the dot.
                run.Do("tap OnClickTrack", "wait 1");
                Assert.Null(GameRun.Find("SettingPanel"));

                // Fed straight to the news callback: a time far in the future is newer than the
                // saved open time, so the dot comes back.
                setting.newInfo_CallBack("<root><news index=\"1\" title=\"Later\" msg=\"News from the future\" stu=\"0\" time=\"2999_1_1_0_0_0\"/></root>");
                run.Do("tap OnClickSetting", "wait 1");
                Assert.True(menu.IsNewInBox.enabled);
                run.Do("tap OnClickTrack", "wait 1");

                // The same index without a time replaces that news, and the dot goes out without
                // an exception.
                setting.newInfo_CallBack("<root><news index=\"1\" title=\"Undated\" msg=\"No time\" stu=\"0\"/></root>");
                run.Do("tap OnClickSetting", "wait 1");
                Assert.False(menu.IsNewInBox.enabled);
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The movie popup plays its movie; at the movie's end it closes and the caller hears forgo, once.
        [Fact]
        public void TheMoviePopupPlaysItsMovieThenHandsBackToItsCaller()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8");
                // The slots data is initialised with the IcePrincess machine before the movie
                // popup is asked for.
                GameRun.Control.m_DBMgr.m_slotsDB.F_InitSlots(GameRun.Control.m_DBMgr.m_MissionDB.F_GetChapterInfoByName("IcePrincess"));
                Caller caller = new GameObject("Caller").AddComponent<Caller>();
                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.PlayGameMovie, "", caller.gameObject, "OnClosed");

                run.Do("wait 0.1");
                Assert.Empty(caller.Closed);
                Assert.NotNull(GameRun.Find("PlayGameMovie(Clone)"));
                run.Do("wait 4");
                // After the movie the caller hears forgo exactly once; the array compare fails on
                // a second report.
                Assert.Equal(new[] { EM_AlertRetVal.forgo }, caller.Closed);
                Assert.Null(GameRun.Find("PlayGameMovie(Clone)"));
                Assert.False(GameRun.Control.m_AlertMgr.F_IsHasAlert());
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // The settings' Facebook button: a guest connects (the check runs again with the Facebook account, which the
        // save file keeps); a Facebook player switches: the account is dropped, logged out and asked again.
        [Fact]
        public void TheSettingsFacebookButtonConnectsAndSwitchesTheAccount()
        {
            using (Log log = new Log())
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8", "tap OnClickSetting", "wait 1", "tap OnClickSetting", "wait 1");
                // A guest sees the connect sprite; after connecting it becomes the switch sprite.
                Assert.Contains("sprite Camera/alertCamera/SettingGame(Clone)/FBAccountBG: SetFb", run.Screen());

                run.Do("tap OnClickFB", "wait 10");
                // The check runs again with accType=1 once the Facebook login has finished.
                Assert.Matches(@"loading2 .*accType=1", run.ServerLog.ToString());
                Assert.Equal("Scence", Application.loadedLevelName);
                string[] fields = SaveFields(run);
                // Field 0 becomes "1" for the Facebook account, with fields 5 and 6 holding its
                // name and id.
                Assert.Equal("1", fields[0]);
                Assert.Equal("Test", fields[5]);
                Assert.Equal("100000000000001", fields[6]);

                string screen = run.Do("tap OnClickSetting", "wait 1", "tap OnClickSetting", "wait 1", "screen");
                Assert.Contains("sprite Camera/alertCamera/SettingGame(Clone)/FBAccountBG: SetSwitch", screen);
                Assert.Contains("label  Camera/alertCamera/SettingGame(Clone)/AccountStr: Test", screen);

                // Logins are counted before the switch, since the connect above already logged
                // one.
                int logins = log.Lines.Count(l => l.StartsWith("[FB] Login"));
                run.Do("tap OnClickFB", "wait 0.1");
                Assert.Contains(log.Lines, l => l.StartsWith("[FB] Logout"));
                // Switching logs out and logs in exactly once more.
                Assert.Equal(logins + 1, log.Lines.Count(l => l.StartsWith("[FB] Login")));
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }

        // Rate the game, as a spin with a rating reward (root/rate@bonus) opens it: Ok opens the store, asks the server
        // for the bonus after a second and shows it; Collect adds the coins and the popup closes itself. A player who has
        // rated already only gets the store.
        [Fact]
        public void RatingTheGameOpensTheStoreAndCollectsTheServersBonusOnce()
        {
            using (Log log = new Log())
            using (GameRun run = new GameRun())
            {
                run.Do("wait 8");
                SettingDB setting = GameRun.Control.m_DBMgr.m_SettingDB;
                LevelDB level = GameRun.Control.m_DBMgr.m_LvDB;
                // The popup shows this local value, but Collect adds the 2,000 the server's bonus
                // reply gives, not these 3,000.
                setting.V_RateCoins = 3000;
                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate);
                string screen = run.Do("wait 0.5", "screen");
                Assert.Contains("label  Camera/alertCamera/GoToRate(Clone)/MoneyLab: 3,000", screen);
                Assert.Contains("label  Camera/alertCamera/GoToRate(Clone)/EndLab: Rate us and get 3,000 free coins!", screen);

                long gold = level.V_GetNowPoint;
                run.Do("tap OnClickOk", "wait 0.1");
                Assert.Contains("[OpenURL] market://details?id=com.example.slots", log.Lines);
                // Ok marks the player as rated at once, in memory and in field 24, before any
                // bonus is asked.
                Assert.Equal("1", level.V_IfRate);
                Assert.Equal("1", SaveFields(run)[24]);
                Assert.DoesNotContain("getRateBonus", run.ServerLog.ToString());

                run.Do("wait 1.5");
                Assert.Contains("getRateBonus -> replies/getRateBonus.xml", run.ServerLog.ToString());
                Assert.NotNull(GameRun.Find("Camera/alertCamera/GoToRate(Clone)/BonusObj"));
                // The bonus request, a second after Ok, clears field 24 again while the popup
                // shows the bonus.
                Assert.Equal("", SaveFields(run)[24]);

                run.Do("tap OnClickCollect", "wait 1");
                Assert.Equal(gold + 2000, level.V_GetNowPoint);
                // The popup stays after Collect and closes itself a few seconds later.
                Assert.NotNull(GameRun.Find("GoToRate(Clone)"));
                run.Do("wait 3");
                Assert.Null(GameRun.Find("GoToRate(Clone)"));

                GameRun.Control.m_AlertMgr.F_ShowAlert(EM_AlertStyle.GoToRate);
                run.Do("wait 0.5", "tap OnClickOk", "wait 2");
                Assert.Null(GameRun.Find("GoToRate(Clone)"));
                // The second Ok only opens the store and closes the popup: the whole log still
                // holds one bonus request.
                Assert.Single(run.ServerLog.ToString().Split('\n'), l => l.StartsWith("getRateBonus"));
                Assert.Equal(0, Engine.ExceptionCount);
            }
        }
    }
}
