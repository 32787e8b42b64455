using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using asap.core;
using game;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Fishing.Tests
{
    /// <summary>
    /// The one running fishing game the tests share: started once as the host does, with the
    /// game's own server's stand-in (stubs/FishingServer) on a free local port, and logged
    /// in once as a guest through the login screen.
    /// </summary>
    internal static class Session
    {
        private static IUserService user;

        /// <summary>Runs frames (with 10 ms of real time each for the HTTP calls) until done() or the limit.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames = 3000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (done())
                    return true;
                EngineLoop.RunFrame();
                Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>Starts work on the frame loop (as the game's code runs) and waits for it.</summary>
        public static T Run<T>(Func<Task<T>> work, int maxFrames = 3000)
        {
            Task<T> task = null;
            EngineLoop.NextFrame(() => task = work());
            Assert(RunUntil(() => task != null && task.IsCompleted, maxFrames), "the work did not finish");
            return task.GetAwaiter().GetResult();
        }

        public static AStage Stage(string id) => GContext.container.Resolve<IStageService>()?.GetStage(id);

        /// <summary>The game, started once, with its server's stand-in on a free port and the settings pointing at it.</summary>
        public static void Started()
        {
            if (GContext.container.Resolve<IStageService>() == null)
            {
                // The game's server stand-in plays on a free port of this machine, which the settings then name.
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                string serverUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                Host.Program.FishingServer = FishingServer.Server.Start(serverUrl);
                Assert(Host.Program.Start("fishing") != null, "no game.RootCtx");
                Assert(RunUntil(() => GContext.container.Resolve<IConfig>() != null), "no config");
                GContext.container.Resolve<IConfig>().Set("EventApiURL", serverUrl);
                GContext.container.Resolve<IConfig>().Set("StaticResURL", serverUrl + "assetbundle/{0}");
            }
        }

        /// <summary>The guest login through the login screen's guest button, done once.</summary>
        public static IUserService LoggedIn()
        {
            Started();
            if (user != null)
                return user;
            AggLoginAct act = null;
            Assert(RunUntil(() => (act = Stage("LoginStage")?.GetComponentInChildren<AggLoginAct>(true)) != null), "no login act");
            var guest = (Button)typeof(AggLoginAct).GetField("guestBtn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(act);
            Assert(guest.gameObject.activeInHierarchy, "the guest button is not shown");
            // The player taps Guest until the login panel answers (before it is up the button does nothing).
            Assert(RunUntil(() =>
            {
                Touchscreen.Press(guest.gameObject, new UnityEngine.Vector2(540, 600));
                Touchscreen.Release();
                RunUntil(() => false, 2);
                return Stage("FishingStage") != null;
            }), "the next stage was not asked for");
            return user = GContext.container.Resolve<IUserService>();
        }

        private static void Assert(bool ok, string what)
        {
            if (!ok)
                throw new Xunit.Sdk.XunitException(what);
        }
    }
}
