// Stand-in for the fishing game's own server (the config's EventApiURL and StaticResURL): a plain
// ASP.NET Core app on this machine that keeps its accounts, mailboxes and clubs in memory and answers
// the routes the game calls from what it holds; it plays no game rules. A player is known by the
// session cookie that account/Login sets (the game's CustomServerMgr keeps the cookies). The mails
// a new player finds are read from mails.json beside this file. A duel's record (duel/SetDuelFishingData)
// is kept under its rank tier and player. Every other route answers 404.
// The game's real-time hub (SignalRService) is ASP.NET Core's own SignalR server at gamehub on the
// same address: the session cookie names the player of each hub connection, and a mail that reaches
// a player's mailbox through mail/send is announced to that player by FetchMailEvt. Nothing else is
// pushed (no order is ever confirmed by SC_OrderConfirmEvt), and the hub has no methods to invoke
// (CS_OrderConfirmMessage is refused).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FishingServer
{
    public class Server
    {
        private class Account
        {
            public uint internalId;
            public string playerId;
            public DateTime createTime;
            public JObject profile = new JObject();
            public List<JObject> mails;
            public JObject club;
        }

        private const string SessionCookie = "session";

        /// <summary>The game's real-time hub: the server pushes on it; nothing the game plays invokes it.</summary>
        private class GameHub : Hub
        {
        }

        /// <summary>A hub connection's player is the one its session cookie names.</summary>
        private class SessionUser : IUserIdProvider
        {
            public string GetUserId(HubConnectionContext connection) => connection.GetHttpContext()?.Request.Cookies[SessionCookie];
        }

        private readonly WebApplication app;
        private readonly IHubContext<GameHub> hub;
        private readonly string baseUrl;
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly List<JObject> clubs = new List<JObject>();
        private readonly Dictionary<int, Dictionary<string, string>> duels = new Dictionary<int, Dictionary<string, string>>();

        /// <summary>Starts listening at baseUrl (e.g. http://127.0.0.1:5292/).</summary>
        public static Server Start(string baseUrl)
        {
            var server = new Server(baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/");
            server.app.StartAsync().GetAwaiter().GetResult();
            return server;
        }

        private Server(string baseUrl)
        {
            this.baseUrl = baseUrl;
            var builder = WebApplication.CreateSlimBuilder();
            builder.WebHost.UseUrls(new Uri(baseUrl).GetLeftPart(UriPartial.Authority));
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.AddSignalR();
            builder.Services.AddSingleton<IUserIdProvider, SessionUser>();
            app = builder.Build();
            hub = app.Services.GetRequiredService<IHubContext<GameHub>>();
            app.MapHub<GameHub>(new Uri(baseUrl).AbsolutePath + "gamehub");
            app.Map("{**route}", Serve);
        }

        private async Task Serve(HttpContext ctx)
        {
            string route = ctx.Request.Path.Value.Substring(new Uri(baseUrl).AbsolutePath.Length);
            string body;
            using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8))
                body = await reader.ReadToEndAsync();
            string answer;
            lock (accounts)
                answer = Answer(route, string.IsNullOrEmpty(body) ? new JObject() : JObject.Parse(body), ctx);
            ctx.Response.StatusCode = answer == null ? 404 : 200;
            await ctx.Response.WriteAsync(answer ?? "");
        }

        private string Answer(string route, JObject req, HttpContext ctx)
        {
            var me = accounts.Values.FirstOrDefault(a => a.internalId.ToString() == ctx.Request.Cookies[SessionCookie]);
            if (route == "account/Login")
                return Login(req, ctx);
            if (route.EndsWith("iapcfg.json"))
                // The store settings: the store is open and its orders go to this server.
                return JsonConvert.SerializeObject(new { Active = true, OrderSvrUrl = baseUrl, FuncKey = "" });
            if (me == null)
                return null;
            switch (route)
            {
                case "account/UpdateProfile":
                    // Only the fields sent are changed (a level-only update keeps the name).
                    foreach (var field in ((JObject)req["playerProfile"]).Properties().Where(p => p.Value.Type != JTokenType.Null))
                        me.profile[field.Name] = field.Value;
                    return "{}";
                case "mail/fetch":
                    return JsonConvert.SerializeObject(new { success = true, mails = me.mails });
                case "mail/send":
                    var sent = req["mailInfos"].Select(info => new JObject
                    {
                        ["Id"] = info["Id"], ["Type"] = info["Type"], ["Title"] = info["Title"], ["From"] = info["From"],
                        ["Content"] = info["Content"], ["DropIds"] = info["DropIds"], ["State"] = 0,
                        ["SendTime"] = DateTime.UtcNow, ["ExpireTime"] = DateTime.UtcNow.AddDays((int)info["expireDays"]),
                    }).ToList();
                    me.mails.AddRange(sent);
                    hub.Clients.User(me.internalId.ToString()).SendAsync("FetchMailEvt", JsonConvert.SerializeObject(new { TimeStamp = DateTime.UtcNow }));
                    return JsonConvert.SerializeObject(new { success = true, mails = sent });
                case "mail/updateState":
                    // Reading, claiming and deleting a mail all set its state here.
                    foreach (var state in req["mailStates"])
                    {
                        var mail = me.mails.FirstOrDefault(m => (string)m["Id"] == (string)state["Id"]);
                        if (mail == null)
                            return JsonConvert.SerializeObject(new { success = false });
                        mail["State"] = state["state"];
                    }
                    // The states are not echoed: the game's answer type reads each through MailStateInfo's
                    // only constructor (a mail and a new state), which no answer can fill.
                    return JsonConvert.SerializeObject(new { success = true });
                case "order/unreceive":
                    return JsonConvert.SerializeObject(new { orders = new Dictionary<string, string>() });
                case "friend/GetHomePage":
                    // No friend requests are kept, so nobody is a friend; the other players are recommended.
                    return JsonConvert.SerializeObject(new { Code = 1, Friends = new string[0], RecommendedList = accounts.Values.Where(a => a != me).Select(PlayerInfo) });
                case "friend/GetInvitedListCount":
                    return JsonConvert.SerializeObject(new { DeepLinkInvitedCount = 0, FriendInvitedCount = 0 });
                case "eventpartner/recommend":
                    var exclude = req["Exclude"]?.Select(id => (string)id).ToList() ?? new List<string>();
                    return JsonConvert.SerializeObject(new
                    {
                        State = 0,
                        Players = accounts.Values.Where(a => !exclude.Contains(a.playerId) && Level(a) >= (int)req["MinLevel"] && Level(a) <= (int)req["MaxLevel"]).Select(PlayerInfo),
                    });
                case "club/CreateClub":
                    if (me.club != null)
                        return JsonConvert.SerializeObject(new { code = 2 });
                    me.club = new JObject { ["id"] = clubs.Count + 1, ["clubSettingData"] = req["clubSettingData"], ["curMembers"] = 1, ["points"] = 0 };
                    clubs.Add(me.club);
                    return JsonConvert.SerializeObject(new { code = 0, clubInfo = me.club });
                case "club/GetPictureList":
                    // The events that other players' visits leave: none are kept.
                    return JsonConvert.SerializeObject(new { eventPopupDatas = new object[0] });
                case "club/GetSelfClub":
                    // The club's maker is its owner and only member.
                    return JsonConvert.SerializeObject(new
                    {
                        clubInfo = me.club,
                        role = 0,
                        playerIDs = me.club == null ? null : new Dictionary<long, string> { [me.internalId] = me.playerId },
                    });
                case "duel/SetDuelFishingData":
                    // A duel's record (the player's catches, as the game serialized it) is kept under the
                    // player's rank tier, the last one a player.
                    if (!duels.TryGetValue((int)req["rankTier"], out var tier))
                        duels[(int)req["rankTier"]] = tier = new Dictionary<string, string>();
                    tier[(string)req["playerId"]] = (string)req["duelData"];
                    return JsonConvert.SerializeObject(new { code = 0 });
            }
            return null;
        }

        /// <summary>
        /// A new playerId gets the next internal id and the new player's mails; a known one its own
        /// account back. The session cookie names the account for the requests after.
        /// </summary>
        private string Login(JObject req, HttpContext ctx)
        {
            string playerId = (string)req["playerId"];
            if (string.IsNullOrEmpty(playerId))
                return JsonConvert.SerializeObject(new { state = 1 });
            bool newCreate = !accounts.TryGetValue(playerId, out var account);
            if (newCreate)
            {
                account = new Account { internalId = (uint)accounts.Count + 1, playerId = playerId, createTime = DateTime.UtcNow, mails = NewPlayerMails() };
                accounts.Add(playerId, account);
            }
            if (req["playerProfile"] is JObject profile)
                account.profile = profile;
            ctx.Response.Cookies.Append(SessionCookie, account.internalId.ToString(), new CookieOptions { Path = "/" });
            return JsonConvert.SerializeObject(new { state = 0, account.createTime, svrTime = DateTime.UtcNow, newCreate, account.internalId });
        }

        private static int Level(Account a) => (int?)a.profile["Level"] ?? 0;

        private static object PlayerInfo(Account a) =>
            new { PlayFabId = a.playerId, DisplayName = (string)a.profile["DisplayName"], AvatarUrl = (string)a.profile["Avatar"], Level = Level(a) };

        private static List<JObject> NewPlayerMails()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "FishingServer", "mails.json");
            return JArray.Parse(File.ReadAllText(file)).Cast<JObject>().ToList();
        }
    }
}
