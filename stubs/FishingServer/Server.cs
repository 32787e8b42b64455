// Stand-in for the fishing game's own server (the config's EventApiURL and StaticResURL): a plain
// ASP.NET Core app on this machine that keeps its accounts, mailboxes, clubs, the raids, the invite
// links' players and the partner event in memory and answers
// the routes the game calls from what it holds; it plays no game rules. A player is known by the
// session cookie that account/Login sets (the game's CustomServerMgr keeps the cookies). The mails
// a new player finds are read from mails.json beside this file. A duel's record (duel/SetDuelFishingData)
// is kept under its rank tier and player. Every other route answers 404.
// The game's real-time hub (SignalRService) is ASP.NET Core's own SignalR server at gamehub on the
// same address: the session cookie names the player of each hub connection, and a mail that reaches
// a player's mailbox through mail/send is announced to that player by FetchMailEvt; a player whose
// invite link brought a new player is told to recount (NotifyFriendInvitedCount); the partner event's
// invitations and scores reach the other player (EventBuildPartnerEvt, EventBuildScoreEvt). Nothing else is
// pushed (no order is ever confirmed by SC_OrderConfirmEvt), and the hub has no methods to invoke
// (CS_OrderConfirmMessage is refused). The rank event's board (event/UpdateScore, GetLeaderboards) keeps
// the scores sent and lists those players by score; event/GetRewards has none to give.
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
            public float? eventScore;
            // The raids (bomb/*, aquarium/*): the camp shown to raiders, who raided the player (type, raider), the aquarium.
            public int campID;
            public List<(int type, string raider)> raids = new List<(int, string)>();
            public JObject aquarium;
            // The players whose first login came through the player's invite link (friend/RecoreReferer).
            public HashSet<string> invited = new HashSet<string>();
            // The partner event (eventpartner/*) as the player's game left it.
            public Partnering partnering = new Partnering();
            public DateTime lastLogin;
        }

        /// <summary>The partner event's state of a player, as eventpartner/detail answers it (EventBuildInfo).</summary>
        private class Partnering
        {
            public int TokenCount;
            public int InvitationCount;
            public bool IsBuildingRewardCollected;
            public Dictionary<int, string> Partners = new Dictionary<int, string>();
            public Dictionary<int, JObject> Bots = new Dictionary<int, JObject>();
            public Dictionary<int, int> LastProgressReceived = new Dictionary<int, int>();
            public List<string> InvitePartners = new List<string>(), RequestPartners = new List<string>(), RefusePartners = new List<string>();
            // A slot's scores by player, shared by the two partners of the slot.
            [JsonIgnore] public Dictionary<int, Dictionary<string, int>> Scores = new Dictionary<int, Dictionary<string, int>>();

            public int FreeSlot(Partnering other = null) =>
                Enumerable.Range(0, 4).Where(i => !Partners.ContainsKey(i) && (other == null || !other.Partners.ContainsKey(i))).DefaultIfEmpty(-1).First();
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
                case "friend/GetInvitedList":
                    return JsonConvert.SerializeObject(new { Code = 1, Friends = new string[0] });
                case "friend/GetInvitedListCount":
                    // The players whose first login came through the player's invite link; no friend requests are kept.
                    return JsonConvert.SerializeObject(new { DeepLinkInvitedCount = me.invited.Count, FriendInvitedCount = 0 });
                case "friend/RecoreReferer":
                    // A new player came through an invite link: the referrer counts them and is told to recount.
                    if ((accounts.TryGetValue((string)req["refererUid"] ?? "", out var referrer) || accounts.TryGetValue((string)req["refererPid"] ?? "", out referrer))
                        && referrer != me && referrer.invited.Add(me.playerId))
                        hub.Clients.User(referrer.internalId.ToString()).SendAsync("NotifyFriendInvitedCount", JsonConvert.SerializeObject(new { TimeStamp = DateTime.UtcNow }));
                    return "{}";
                case "eventpartner/recommend":
                    var exclude = req["Exclude"]?.Select(id => (string)id).ToList() ?? new List<string>();
                    return JsonConvert.SerializeObject(new
                    {
                        State = 0,
                        // The other players in the level range; a bound the game leaves unset (null) bounds nothing.
                        Players = accounts.Values.Where(a => a != me && !exclude.Contains(a.playerId) && Level(a) >= ((int?)req["MinLevel"] ?? 0)
                            && Level(a) <= ((int?)req["MaxLevel"] ?? int.MaxValue)).Select(PlayerInfo),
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
                case "event/UpdateScore":
                case "event/GetLeaderboards":
                    // The rank event's board: the score a player sends is kept, and the board lists the players
                    // who sent one, highest score first. No event is closed here, so no rank rewards are due.
                    float? preScore = me.eventScore;
                    int preRank = EventBoard().IndexOf(me) + 1;
                    if (req["Score"] != null && req["Score"].Type != JTokenType.Null)
                        me.eventScore = (float)req["Score"];
                    var board = EventBoard();
                    if (route == "event/UpdateScore")
                        return JsonConvert.SerializeObject(new { state = 0, rank = board.IndexOf(me) + 1, preRank, score = me.eventScore, preScore = preScore ?? 0 });
                    return JsonConvert.SerializeObject(new
                    {
                        state = 0,
                        capacity = board.Count,
                        data = board.Select((a, i) => new { id = a.playerId, rank = i + 1, score = a.eventScore, isMe = a == me, displayName = (string)a.profile["DisplayName"], avatarUrl = (string)a.profile["Avatar"] }),
                    });
                case "event/GetRewards":
                    return JsonConvert.SerializeObject(new { success = true, rewardDatas = new object[0] });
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
            return Raids(route, req, me);
        }

        /// <summary>
        /// The raids of the catch games from what the players sent: their camps (bomb/SetCampID, GetCampID), who raided
        /// whom (bomb/SetEnemyID records the raider on the raided player, GetEnemyID lists the player's raiders of a type
        /// with their camps), the aquariums the players keep (aquarium/UpdateAquariumData, UpdateSlotData; GetAquariumData
        /// gives a player's, code 1 where none is held) and a fish taken from one (aquarium/RobFish: the robber is the
        /// slot's result).
        /// </summary>
        private string Raids(string route, JObject req, Account me)
        {
            Account Of(JToken id) => accounts.TryGetValue((string)id ?? "", out var a) ? a : null;
            switch (route)
            {
                case "bomb/SetCampID":
                    me.campID = (int)req["campID"];
                    return JsonConvert.SerializeObject(new { code = 0 });
                case "bomb/GetCampID":
                    return JsonConvert.SerializeObject(new
                    {
                        campIDs = req["playerIDs"].Select(Of).Where(a => a != null && a.campID > 0).ToDictionary(a => a.playerId, a => a.campID),
                    });
                case "bomb/SetEnemyID":
                    Of(req["enemyID"])?.raids.Add(((int)req["enemyType"], me.playerId));
                    return JsonConvert.SerializeObject(new { code = 0 });
                case "bomb/GetEnemyID":
                    var raiders = me.raids.Where(r => r.type == (int)req["enemyType"]).Select(r => r.raider).Distinct().ToList();
                    return JsonConvert.SerializeObject(new { enemyType = (int)req["enemyType"], enemyIDs = raiders, campID = raiders.Select(id => Of(id)?.campID ?? 0) });
                case "aquarium/UpdateAquariumData":
                    me.aquarium = (JObject)req["data"];
                    return JsonConvert.SerializeObject(new { code = 0 });
                case "aquarium/UpdateSlotData":
                    if (me.aquarium != null)
                        me.aquarium["slotDatas"] = req["slotDatas"];
                    return JsonConvert.SerializeObject(new { code = me.aquarium == null ? 1 : 0 });
                case "aquarium/GetAquariumData":
                    var owner = Of(req["playFabId"]);
                    return JsonConvert.SerializeObject(owner?.aquarium == null ? (object)new { code = 1 } : new { code = 0, playFabId = owner.playerId, data = owner.aquarium });
                case "aquarium/RobFish":
                    var robbed = Of(req["playFabId"])?.aquarium?["aquariumResultDatas"]?.ElementAtOrDefault((int)req["slotIndex"]) as JObject;
                    if (robbed != null && (bool)req["isRob"])
                        robbed.Replace(new JObject { ["playerID"] = me.playerId, ["avatar"] = me.profile["Avatar"], ["displayName"] = me.profile["DisplayName"] });
                    return JsonConvert.SerializeObject(new { code = robbed == null ? 1 : 0 });
            }
            return route.StartsWith("eventpartner/") ? Partner(route.Substring(13), req, me, Of) : null;
        }

        /// <summary>
        /// The partner event from what the players sent (eventpartner/*, but recommend): the tickets (add-token; build spends
        /// them), the invitations between two players (invite, accept, refuse; the other player hears of each on the hub,
        /// EventBuildPartnerEvt), a robot partner (add-bot) and its score and plans (update-bot-score, update-bot-action), the
        /// scores of a slot (build, score; a player partner hears of them, EventBuildScoreEvt), the stages taken
        /// (update-progress) and the building's reward (set-reward-collected). A slot is the first free one.
        /// </summary>
        private string Partner(string route, JObject req, Account me, Func<JToken, Account> of)
        {
            var p = me.partnering;
            var other = of(req["PartnerId"]);
            int slot = (int?)req["SlotId"] ?? -1;
            string Answer(int state, object more = null)
            {
                var answer = more == null ? new JObject() : JObject.FromObject(more);
                answer["State"] = state;
                return answer.ToString(Formatting.None);
            }
            void Push(Account to, string evt, object data) => hub.Clients.User(to.internalId.ToString()).SendAsync(evt, JsonConvert.SerializeObject(data));
            void Score(int score)
            {
                if (p.Bots.TryGetValue(slot, out var bot))
                    bot["ScorePlayer"] = score;
                else if (p.Scores.TryGetValue(slot, out var scores))
                {
                    scores[me.playerId] = score;
                    if (of(p.Partners.GetValueOrDefault(slot)) is Account partner)
                        Push(partner, "EventBuildScoreEvt", new { partnerId = me.playerId, score });
                }
            }
            switch (route)
            {
                case "detail":
                    return JsonConvert.SerializeObject(new { State = 0, Info = p, p.Scores });
                case "add-token":
                    p.TokenCount += (int?)req["TokenAdd"] ?? 0;
                    return JsonConvert.SerializeObject(new { State = 0, p.TokenCount });
                case "invite":
                    if (other == null)
                        return Answer(2);
                    if (other.partnering.FreeSlot() < 0)
                        return Answer(5);
                    other.partnering.RequestPartners.Add(me.playerId);
                    p.InvitePartners.Add(other.playerId);
                    p.InvitationCount++;
                    Push(other, "EventBuildPartnerEvt", new { evtType = 0, partnerId = me.playerId, slotId = -1 });
                    return Answer(0);
                case "accept":
                    if (other == null || !p.RequestPartners.Remove(other.playerId))
                        return Answer(2);
                    slot = p.FreeSlot(other.partnering);
                    if (slot < 0)
                        return Answer(5);
                    p.Partners[slot] = other.playerId;
                    other.partnering.Partners[slot] = me.playerId;
                    other.partnering.InvitePartners.Remove(me.playerId);
                    p.Scores[slot] = other.partnering.Scores[slot] = new Dictionary<string, int>();
                    Push(other, "EventBuildPartnerEvt", new { evtType = 1, partnerId = me.playerId, slotId = slot });
                    return Answer(0, new { SlotId = slot });
                case "refuse":
                    if (other == null || !p.RequestPartners.Remove(other.playerId))
                        return Answer(2);
                    p.RefusePartners.Add(other.playerId);
                    other.partnering.InvitePartners.Remove(me.playerId);
                    Push(other, "EventBuildPartnerEvt", new { evtType = -1, partnerId = me.playerId, slotId = -1 });
                    return Answer(0);
                case "add-bot":
                    slot = p.FreeSlot();
                    if (slot < 0)
                        return Answer(5);
                    p.Partners[slot] = (string)req["RobotId"];
                    p.Bots[slot] = new JObject
                    {
                        ["Id"] = req["RobotId"], ["Level"] = req["Level"], ["Grade"] = req["ScoreGrade"], ["WakeStartTime"] = req["WakeStartTime"],
                        ["WakingSeconds"] = req["WakingSeconds"], ["ScorePlayer"] = 0, ["ScoreBot"] = 0, ["TargetScore"] = 0, ["TargetProgress"] = 0,
                    };
                    return Answer(0, new { SlotId = slot });
                case "update-bot-score":
                case "update-bot-action":
                    if (!p.Bots.TryGetValue(slot, out var robot))
                        return Answer(1);
                    if (route == "update-bot-score")
                        robot["ScoreBot"] = req["NewScore"];
                    else
                        robot["ActionQueue"] = req["Queue"];
                    return Answer(0);
                case "build":
                    if (p.TokenCount < (int)req["Cost"])
                        return Answer(1);
                    p.TokenCount -= (int)req["Cost"];
                    Score((int)req["NewScore"]);
                    if ((int?)req["LastProgressReceived"] is int taken)
                        p.LastProgressReceived[slot] = taken;
                    return Answer(0);
                case "score":
                    Score((int)req["Score"]);
                    return Answer(0);
                case "update-progress":
                    if (p.LastProgressReceived.GetValueOrDefault(slot) > (int)req["NewProgress"])
                        return Answer(2);
                    p.LastProgressReceived[slot] = (int)req["NewProgress"];
                    return Answer(0);
                case "set-reward-collected":
                    p.IsBuildingRewardCollected = true;
                    return Answer(0, new { IsRewardCollected = true });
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
            account.lastLogin = DateTime.UtcNow;
            ctx.Response.Cookies.Append(SessionCookie, account.internalId.ToString(), new CookieOptions { Path = "/" });
            return JsonConvert.SerializeObject(new { state = 0, account.createTime, svrTime = DateTime.UtcNow, newCreate, account.internalId });
        }

        private List<Account> EventBoard() => accounts.Values.Where(a => a.eventScore != null).OrderByDescending(a => a.eventScore).ToList();

        private static int Level(Account a) => (int?)a.profile["Level"] ?? 0;

        private static object PlayerInfo(Account a) =>
            new { PlayFabId = a.playerId, DisplayName = (string)a.profile["DisplayName"], AvatarUrl = (string)a.profile["Avatar"], Level = Level(a), lastLoginTime = a.lastLogin };

        private static List<JObject> NewPlayerMails()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "FishingServer", "mails.json");
            return JArray.Parse(File.ReadAllText(file)).Cast<JObject>().ToList();
        }
    }
}
