using System;
using System.Net;
using System.Reflection;
using System.Text;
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
    /// game's own server (the config's EventApiURL) played by a small local listener, and logged
    /// in once as a guest through the login screen.
    /// </summary>
    internal static class Session
    {
        public const uint InternalId = 1234;

        private static HttpListener server;

        /// <summary>The mail the server holds for the player: two live, one expired, one deleted.</summary>
        public static readonly string MailBox = "{\"success\":true,\"mails\":["
            + Mail("older", -48, 24, 0) + "," + Mail("newer", -1, 24, 0) + "," + Mail("expired", -48, -1, 0) + "," + Mail("deleted", -1, 24, 2) + "]}";

        private static string Mail(string id, int sentHours, int expiresHours, int state) =>
            $"{{\"Id\":\"{id}\",\"Type\":0,\"SendTime\":\"{DateTime.UtcNow.AddHours(sentHours):o}\",\"ExpireTime\":\"{DateTime.UtcNow.AddHours(expiresHours):o}\",\"State\":{state}}}";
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

        /// <summary>The game, started once; returns its login stage's act once it waits for a choice or has run.</summary>
        public static void Started()
        {
            if (GContext.container.Resolve<IStageService>() == null)
            {
                Assert(Host.Program.Start("fishing") != null, "no game.RootCtx");
                Assert(RunUntil(() => GContext.container.Resolve<IConfig>() != null), "no config");
            }
            if (server == null)
            {
                // The server plays on a free port of this machine, which the settings then name.
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                string url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
                probe.Stop();
                GContext.container.Resolve<IConfig>().Set("EventApiURL", url);
                GContext.container.Resolve<IConfig>().Set("StaticResURL", url + "assetbundle/{0}");
                Serve(url);
            }
        }

        /// <summary>The guest login through the login screen's guest button, done once.</summary>
        public static IUserService LoggedIn()
        {
            Started();
            if (user != null)
                return user;
            AggLoginAct act = null;
            Assert(RunUntil(() => (act = Stage("LoginStage")?.CurrentAct as AggLoginAct) != null), "no login act");
            var guest = (Button)typeof(AggLoginAct).GetField("guestBtn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(act);
            // The player presses Guest once the login panel is up (before that the button does nothing).
            Assert(RunUntil(() => { guest.onClick.Invoke(); return Stage("FishingStage") != null; }), "the next stage was not asked for");
            return user = GContext.container.Resolve<IUserService>();
        }

        /// <summary>
        /// The game's own server: the account login answers a new player with InternalId; the mail
        /// box answers MailBox; the store settings say the store is open; every other request is
        /// unknown (404).
        /// </summary>
        private static void Serve(string baseUrl)
        {
            server = new HttpListener();
            server.Prefixes.Add(baseUrl);
            server.Start();
            Task.Run(async () =>
            {
                while (server.IsListening)
                {
                    var ctx = await server.GetContextAsync();
                    string path = ctx.Request.Url.AbsolutePath, body = null;
                    if (path.EndsWith("/account/Login"))
                        body = $"{{\"state\":0,\"createTime\":\"{DateTime.UtcNow:o}\",\"svrTime\":\"{DateTime.UtcNow:o}\",\"newCreate\":true,\"internalId\":{InternalId}}}";
                    else if (path.EndsWith("/mail/fetch"))
                        body = MailBox;
                    else if (path.EndsWith("iapcfg.json"))
                        body = $"{{\"Active\":true,\"OrderSvrUrl\":\"{baseUrl}\",\"FuncKey\":\"\"}}";
                    ctx.Response.StatusCode = body == null ? 404 : 200;
                    var bytes = Encoding.UTF8.GetBytes(body ?? "");
                    await ctx.Response.OutputStream.WriteAsync(bytes);
                    ctx.Response.Close();
                }
            });
        }

        private static void Assert(bool ok, string what)
        {
            if (!ok)
                throw new Xunit.Sdk.XunitException(what);
        }
    }
}
