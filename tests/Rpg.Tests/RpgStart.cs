using System.Linq;
using HotUpdate;
using HotUpdate.Play;
using StandIns;
using UnityEngine;
using UnityEngine.StandIn;

namespace Rpg.Tests
{
    /// <summary>
    /// The RPG started once per test run, as the host starts it; tests that need the started
    /// program share it.
    /// </summary>
    internal static class RpgStart
    {
        private static Component start;

        public static Component Ensure()
        {
            if (start == null)
            {
                start = Host.Program.Start("rpg");
                EngineLoop.RunFrames(60);
            }
            return start;
        }

        /// <summary>
        /// The stand-in of the backend and game server (stubs/RpgServer) on a free port, the program's
        /// backend address pointed at it, and its hero logged in (once per run) as a player logs in:
        /// the account typed on the login page and the page's login button, until the hero's map is
        /// entered. Tests then talk to the
        /// logged-in client through Server.Send and Server.Received.
        /// </summary>
        public static RpgServer LoggedIn()
        {
            Ensure();
            if (Server == null)
            {
                Server = RpgServer.OnFreePort();
                HttpRequester.Host = Server.Url;
                Login(Account);
                RunUntil(() => Server.Received.Any(r => r.ModId == SceneCMD.MOD_ID && r.MessageId == SceneCMD.C2S_ENTER_SCENE_READY), 600);
                EngineLoop.RunFrames(10);
            }
            return Server;
        }

        public static RpgServer Server { get; private set; }

        public const string Account = "tester";

        /// <summary>Types the account on the login page and presses its login button.</summary>
        public static void Login(string account) => Host.Program.LoginRpg(account);

        /// <summary>Runs frames until the condition holds (false after maxFrames), letting network callbacks arrive.</summary>
        public static bool RunUntil(System.Func<bool> done, int maxFrames = 300)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done())
                {
                    return true;
                }
                EngineLoop.RunFrames(1);
                System.Threading.Thread.Sleep(5);
            }
            return done();
        }
    }
}
