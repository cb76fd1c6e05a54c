/*
 * Two xUnit tests drive a GameRun and check the game's web traffic. The first reads the login
 * screen and the server log of canned replies. The second points the game's web URL at a local
 * HttpListener, makes the slots DB spin, and checks the posted path and fields. It also checks
 * that the XML reply's win reaches V_LastWin.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        // The first scene from the Player's table: the login screen, the version check answered by the stand-in, and
        // every later post pointed at the server that the check's reply names.
        [Fact]
        public void TheFirstSceneLogsInAgainstTheStandInServer()
        {
            using (GameRun run = new GameRun())
            {
                string screen = run.Do("wait 1", "screen");

                Assert.Contains("label  Camera/InitPanel/LoadingNum: Welcome!", screen);
                // The percentage label must be a positive whole number with no leading zero, so
                // "12" passes and "0" fails.
                Assert.Matches(@"label  Camera/InitPanel/LoadingNumP: [1-9]\d*", screen);
                Assert.Matches(@"loading2 .*uuid=21345_.* -> replies/loading2.xml", run.ServerLog.ToString());
                Assert.Equal("http://" + run.Player.ServerAddress + "/slot/", GameRun.Control.m_WebHelper.V_WebUrl);
            }
        }

        // WebHelper, through the game's own spin: the action and its fields reach the server, the reply reaches
        // SlotsMachineDB.RandResult_CallBack.
        [Fact]
        public async Task ASpinPostReachesTheServerAndItsReplyTheSlotsDB()
        {
            using (GameRun run = new GameRun())
            using (HttpListener listener = new HttpListener())
            {
                run.Do("wait 6");
                // Binding to port 0 makes the OS choose a free loopback port. The listener is
                // stopped at once so the HttpListener can claim that same port.
                System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                free.Start();
                int port = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                List<string> posts = new List<string>();
                // The server task answers exactly one request and then completes, so only the
                // first post is recorded and answered.
                Task serve = Task.Run(() =>
                {
                    HttpListenerContext c = listener.GetContext();
                    posts.Add(c.Request.Url.AbsolutePath + "?" + new StreamReader(c.Request.InputStream).ReadToEnd());
                    byte[] body = Encoding.UTF8.GetBytes("<root><result icons=\"1,1,1,2,2,2,3,3,3,4,4,4,5,5,5\" win=\"1234\" line=\"1,1,3,1234\" special=\"\" plg=\"51234\" exp=\"0\" cutexp=\"0\"/></root>");
                    c.Response.OutputStream.Write(body, 0, body.Length);
                    c.Response.Close();
                });
                SlotsMachineDB slots = GameRun.Control.m_DBMgr.m_slotsDB;
                GameRun.Control.m_DBMgr.m_SettingDB.V_NoviceTips = 1;   // past the tutorial's own spin
                slots.F_InitSlots(GameRun.Control.m_DBMgr.m_MissionDB.F_GetChapterInfoByName("IcePrincess"));
                GameRun.Control.m_WebHelper.V_WebUrl = "http://127.0.0.1:" + port + "/slot/";

                slots.F_RandFromServer();
                // The short wait advances the game so the spin post goes out and its reply
                // callback can run.
                run.Do("wait 0.1");

                // If no post arrives within 5000 ms, the delay task wins WhenAny and Assert.Same
                // fails rather than awaiting forever.
                Assert.Same(serve, await Task.WhenAny(serve, Task.Delay(5000)));
                Assert.StartsWith("/slot/spin?", posts[0]);
                Assert.Contains("sid=1001", posts[0]);
                Assert.Matches("(^|[?&])bet=", posts[0]);
                // The 1234 comes from win="1234" in the reply served above.
                Assert.Equal(1234, slots.V_LastWin);
            }
        }
    }
}
