/*
 * Checks two engine behaviours through the running game: loading the login scene clears registered
 * event handlers but keeps the data manager's object and the same event manager, and a delayed
 * alert appears only once its delay has passed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The engine's part, seen through the game's own managers as the first scene wires them.
    public class EngineTests
    {
        /// <summary>
        /// Records each event id it receives, so the test can count deliveries.
        /// </summary>
        sealed class Recorder : EventHandler
        {
            public readonly List<EM_GAMEEVENT> Seen = new List<EM_GAMEEVENT>();
            public void HandleEventMsg(EM_GAMEEVENT id, string p1, string p2) { Seen.Add(id); }
        }

        [Fact]
        public void ALevelLoadDropsTheEventHandlersAndKeepsTheObjectDBManagerKept()
        {
            using (GameRun run = new GameRun())
            {
                EventManager events = GameRun.Control.m_EventMgr;
                GameObject dataMgr = GameRun.Control.m_DBMgr.gameObject;
                Recorder recorder = new Recorder();
                events.RegisterEvent(EM_GAMEEVENT.ChangeSound, recorder);
                events.SendEvent(EM_GAMEEVENT.ChangeSound, "1");
                Assert.Single(recorder.Seen);

                run.Do("wait 0.1");   // ControlManager.Start loads "UserLogin"

                Assert.Equal("UserLogin", Application.loadedLevelName);
                // Unity's overloaded comparison treats a destroyed object as null, so this shows
                // the object survived the load.
                Assert.True(dataMgr != null);
                Assert.Same(events, GameRun.Control.m_EventMgr);
                events.SendEvent(EM_GAMEEVENT.ChangeSound, "1");
                // Still one entry, so the send after the load reached no handler.
                Assert.Single(recorder.Seen);
            }
        }

        [Fact]
        public void AWaitedPopupQueuesOnlyAfterItsWait()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 10");
                GameRun.Control.m_AlertMgr.F_WaitForShowAlert(EM_AlertStyle.AboutUs, 2f);

                // With a 2 s delay, nothing shows at 1.5 s; the next step reaches 2.5 s.
                run.Do("wait 1.5");
                Assert.Null(GameRun.Find("AboutUs(Clone)"));

                run.Do("wait 1");
                Assert.NotNull(GameRun.Find("AboutUs(Clone)"));
            }
        }
    }
}
