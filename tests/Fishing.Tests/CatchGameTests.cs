using System.Reflection;
using asap.core;
using cfg;
using GameCore;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Fishing.Tests
{
    /// <summary>The games that a catch starts, the partner event and the invitations.</summary>
    public class CatchGameTests
    {
        /// <summary>
        /// The player's next catch is the fixed fish list's row of the item (a new player's catch of that number): the fish
        /// that the player catches first, as CatchTests catches one from the home panel, is the one before it, and the next
        /// fish, rolled when that catch ends, is the item, caught the same way; returns once its catch is over. After it the
        /// player's count of catches is past the fixed list, so that the fish rolled next is the map's.
        /// </summary>
        internal static void Catch(int itemId)
        {
            Home.Panel();
            Home.SetCatches(GContext.container.Resolve<Tables>().TbFixedFishList.DataList.FindIndex(row => row.FishID == itemId) - 1);
            Reel(() => UIManager.Instance.IsShowingUI(UITypes.FishingRewardPanel));
            Home.Press(Object.FindObjectOfType<FishingRewardPanel>(), "root_success/info/btn_play/btn_green", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            Assert.Equal(itemId, GContext.container.Resolve<FishingData>().fishItem.ID);
            Reel(() => GContext.container.Resolve<FishingData>().IsShowRewardPanel);
            Home.PastTheFixedFish();
        }

        /// <summary>The home panel's play button casts; the finger on the draw button strikes and reels until caught().</summary>
        internal static void Reel(System.Func<bool> caught)
        {
            var play = Home.Panel().transform.Find("DownMiddlePanel/btn_play").GetComponent<Button>();
            EngineLoop.NextFrame(() => play.onClick.Invoke());
            Assert.True(Session.RunUntil(() => FishingPanel_Advanced.Instance?.drawButton?.gameObject.activeInHierarchy == true), "no bite");
            Touchscreen.Press(FishingPanel_Advanced.Instance.drawButton.gameObject, new Vector2(540, 300));
            Assert.True(Session.RunUntil(caught), "no catch");
            Touchscreen.Release();
        }

        /// <summary>Runs frames until the object of the type is shown.</summary>
        private static T Shown<T>() where T : Component
        {
            T found = null;
            Assert.True(Session.RunUntil(() => (found = Object.FindObjectOfType<T>()) != null && found.gameObject.activeInHierarchy), typeof(T).Name + " is not shown");
            return found;
        }

        /// <summary>
        /// The island bomb heist: a catch of the bomb (item 3301, subtype 12) opens the game's entry panel, which loads the
        /// small-game act; the island of a rival (a robot, as the server holds no other player) shows its building's three
        /// targets, and a tap on one sets the bomb off: its reward (tbbombgameplay, the first reward play's row by tbbombinit)
        /// is paid in coins, the reward panel shows it, and its button leads back to the fishing act and home.
        /// </summary>
        [Fact]
        public void ABombCaughtBlowsUpARivalsBuildingForCoins()
        {
            Catch(3301);
            var player = GContext.container.Resolve<PlayerData>();
            var island = Shown<EventIslandBombHeistPanel>();
            ulong gold = player.gold;
            // The targets show over the building's bomb positions once the island is up.
            var target = island.transform.Find("root/target1/btn_target").gameObject;
            Assert.True(Session.RunUntil(() => !target.activeInHierarchy) && Session.RunUntil(() => target.activeInHierarchy), "no target");
            Home.Press(island, "root/target1/btn_target", () => player.gold > gold);
            var reward = Shown<EventBankHeistRewardPanel>();
            var paid = reward.transform.Find("root/reward/text_num").GetComponent<TMPro.TMP_Text>();
            Assert.True(Session.RunUntil(() => paid.text == (player.gold - gold).ToString()), "the reward panel does not show the coins paid");
            Home.Press(reward, "root/reward/btn_play/btn_green", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }

        /// <summary>
        /// The fish hunting: a catch of the hunt (item 3302, subtype 11) loads the hunting act on a rival's aquarium (a
        /// robot's, tbrobot's one hatching slot, as the server holds no other player's aquarium), whose fish swim in map
        /// 101's aquarium under the crossbow. The crossbow aims at the fish that a physics ray from its camera hits, which the
        /// engine stand-in does not cast: the hunt button finds nothing aimed at and says so. Without a shot the settlement's
        /// close button, which goes back to the fishing act, is not shown: the test presses it to go home.
        /// </summary>
        [Fact]
        public void AHuntCaughtOpensARivalsAquariumUnderTheCrossbow()
        {
            Catch(3302);
            var hunt = Shown<EventFishHuntingPanel>();
            Assert.True(GContext.container.Resolve<SmallGameData>().opponentData.isRobot);
            Assert.Single(GContext.container.Resolve<AquariumShooterFishManager>().serverData.slotDatas);
            Assert.NotNull(Object.FindObjectOfType<FishMovement>());
            var toast = LocalizationMgr.GetText("UI_AquariumPanel_46");
            Home.Press(hunt, "root/btn_hunt", () => Object.FindObjectOfType<ToastPanel>()?.GetComponentInChildren<TMPro.TMP_Text>().text == toast);
            var close = hunt.transform.Find("root/root_settlement/btn_play/btn_green").GetComponent<Button>();
            EngineLoop.NextFrame(() => close.onClick.Invoke());
            Home.Panel();
        }

        /// <summary>
        /// The airdrop: the home panel's multiplier button (opened by event 330) sets the cast to x2, whose energy row drops
        /// airdrop 2 (tbairdrop: always, its one drop); after a catch the reward panel's button calls the plane in, the
        /// airdrop panel offers its claim, and the claim pays the crate's 500 coins (drop 3304) before the fishing goes on at
        /// home. The bar's question mark shows the airdrop's row (x2); the multiplier button (the highest multiplier's) then
        /// goes back to x1.
        /// </summary>
        [Fact]
        public void AnAirdropFallsAfterACatchAtTheHigherMultiplier()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            Home.Press(home, "DownMiddlePanel/btn_play/beilv", () => player.GetMagnification() == 2);
            Reel(() => UIManager.Instance.IsShowingUI(UITypes.FishingRewardPanel));
            Home.PastTheFixedFish();
            var reward = Object.FindObjectOfType<FishingRewardPanel>();
            Home.Press(reward, "root_success/info/btn_play/btn_green", () => Object.FindObjectOfType<AirdropRewardPanel>() != null);
            var airdrop = Object.FindObjectOfType<AirdropRewardPanel>();
            Assert.True(Session.RunUntil(() => airdrop.transform.Find("receive").gameObject.activeSelf), "no claim offered");
            ulong gold = player.gold;
            Home.Press(airdrop, "receive/btn_play/btn_green", () => player.gold == gold + 500);
            home = Home.Panel();
            Home.Press(home, "DownMiddlePanel/bar/btn_questionmark", () => Object.FindObjectOfType<AirdropBetInfoPopupPanel>() != null);
            var info = Object.FindObjectOfType<AirdropBetInfoPopupPanel>();
            Assert.Equal("x2", info.transform.Find("root/content/content1").GetComponent<AirdropIntroItem>().text_num.text);
            Home.Press(info, "btn_close", () => !UIManager.Instance.IsShowingUI(UITypes.AirdropBetInfoPopupPanel));
            Home.Press(home, "DownMiddlePanel/btn_play/beilv_max", () => player.GetMagnification() == 1);
        }

        /// <summary>
        /// The invitations: a new player whose game was opened by the player's invite link logs in to the game's server and
        /// names the player as the referrer (friend/RecoreReferer, as the invited player's game sends it); the server tells
        /// the player to recount, and GetInvitedListCount counts one. The friends tab's invite button opens the invite
        /// popup, which shows 1 of the 3 invites of the last tier (tbinvite) and gives the reached first tier's reward
        /// (drop 1: 50 gems, which the reward pop-up shows), once.
        /// </summary>
        [Fact]
        public void AFriendInvitedByTheLinkGivesTheFirstTiersReward()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var friends = GContext.container.Resolve<game.FriendService>();
            string server = GContext.container.Resolve<IConfig>().Get("EventApiURL", "");
            using (var invited = new System.Net.Http.HttpClient { BaseAddress = new System.Uri(server) })
            {
                void Post(string route, object body) => Assert.True(invited.PostAsync(route, new System.Net.Http.StringContent(
                    Newtonsoft.Json.JsonConvert.SerializeObject(body))).Result.IsSuccessStatusCode, route);
                Post("account/Login", new { playerId = "1A2B3C4D5E6F7081" });
                Post("friend/RecoreReferer", new { refererPid = "", refererUid = GContext.container.Resolve<game.IUserService>().UserId, playerUid = "33" });
            }
            Assert.True(Session.RunUntil(() => friends.InviteLinkNumber == 1), "the invite is not counted");
            int gems = player.diamond;
            Home.Press(home, "safearea/DownPanel/btn_friend", () => Object.FindObjectOfType<FishingSocialPanel>() != null);
            var social = Object.FindObjectOfType<FishingSocialPanel>();
            Session.RunUntil(() => false, 10);
            social.transform.Find("root/tab/text_tab2").GetComponent<Toggle>().isOn = true;
            Home.Press(social, "root/friends/addfriends/btn_invite/btn_green", () => Object.FindObjectOfType<EventInviteFriends>() != null);
            var popup = Object.FindObjectOfType<EventInviteFriends>();
            Assert.True(Session.RunUntil(() => player.diamond == gems + 50), "no reward for the first tier");
            Home.CloseReward(1005);
            Assert.Equal("1/3", popup.transform.Find("root/bg_done/text_num").GetComponent<TMPro.TMP_Text>().text);
            Home.Press(popup, "btn_close", () => Object.FindObjectOfType<EventInviteFriends>() == null);
            Home.Press(social, "root/btn_close", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
            Assert.Equal(gems + 50, player.diamond);
        }

        /// <summary>
        /// The partner event (event 331, fishbowl 3301): the home panel's fishbowl button opens it on its main page of four
        /// parts; an empty partner slot offers the recommended partners, robots as the server recommends no player, and the
        /// invite of one pairs it to the first free slot (the server's add-bot). With a ticket (item 3303, given as the game gives
        /// it, which the server counts too) the slot's build page spins the wheel: the ticket is spent (the server's build)
        /// and the player's share of the slot's score rises by the wheel's 2 points, as the page shows. Closing the build
        /// page, then the main page, leads home.
        /// </summary>
        [Fact]
        public void ThePartnerEventPairsWithARobotAndBuildsWithATicket()
        {
            var home = Home.Panel();
            var partner = GContext.container.Resolve<EventPartnerData>();
            Assert.True(Session.RunUntil(() => partner.IsEventActivated), "the partner event is not on");
            Home.Press(home, "safearea/RightPanel/layout/btn_fishbowl/btn", () => Object.FindObjectOfType<EventPartnerPanel>() != null);
            var panel = Object.FindObjectOfType<EventPartnerPanel>();
            // The first free slot (another test's partner may hold one) offers the partners and takes the robot.
            int slot = partner.Components.FindIndex(c => !c.IsMatched);
            Home.Press(panel, "mainPanel/slot" + (slot + 1), () => Object.FindObjectOfType<EventPartnerInvitationPanel>() != null);
            var invitations = Object.FindObjectOfType<EventPartnerInvitationPanel>();
            EventPartnerScrollViewItem robot = null;
            Assert.True(Session.RunUntil(() => (robot = System.Array.Find(invitations.GetComponentsInChildren<EventPartnerScrollViewItem>(),
                item => item.gameObject.activeInHierarchy && item.transform.parent != invitations.transform)) != null), "no robot offered");
            Home.Press(robot, robot.btnYes.name, () => partner.Components[slot].IsMatched);
            Assert.True(partner.Components[slot].IsPartnerRobot);
            Home.Press(invitations, "btnClose", () => Object.FindObjectOfType<EventPartnerInvitationPanel>() == null);

            // The welcome tickets are not the player's here: the event's data loads twice at the start, and the second
            // answer of the server (before the first load's add-token) holds none.
            GContext.container.Resolve<PlayerItemData>().AddItemCount(3303, 1);
            Assert.True(Session.RunUntil(() => partner.TicketCount > 0), "no ticket");
            int tickets = partner.TicketCount;
            Home.Press(panel, "mainPanel/slot" + (slot + 1), () => Object.FindObjectOfType<EventPartnerBuildPanel>()?.gameObject.activeInHierarchy == true);
            var build = Object.FindObjectOfType<EventPartnerBuildPanel>();
            Home.Press(build, "btnPlay", () => partner.Components[slot].ScoreSelf == 2);
            Assert.Equal(tickets - 1, partner.TicketCount);
            Assert.True(Session.RunUntil(() => !build.transform.Find("maskGo").gameObject.activeSelf), "the wheel did not stop");
            Assert.Equal("2", build.transform.Find("textScoreSelf").GetComponent<TMPro.TMP_Text>().text);
            Home.Press(panel, "btnClose", () => panel.transform.Find("mainPanel").gameObject.activeSelf);
            Home.Press(panel, "btnClose", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }

        /// <summary>
        /// The partner event between two players: two other players invite the player (eventpartner/invite, as their games
        /// send it), and the hub tells the player's game of each. The fishbowl's main page then shows its requests' button,
        /// whose panel lists both: the player refuses one (refuse) and accepts the other (accept), whom the server then
        /// pairs with the player in a free slot of both, as the player's event and the other player's detail show; the
        /// refused player's invitation is gone from that player's detail. The panel closes with no request left.
        /// </summary>
        [Fact]
        public void ThePartnerEventPairsTwoPlayersByInviteAndAccept()
        {
            var home = Home.Panel();
            var partner = GContext.container.Resolve<EventPartnerData>();
            Assert.True(Session.RunUntil(() => partner.IsEventActivated), "the partner event is not on");
            string me = GContext.container.Resolve<game.IUserService>().UserId;
            string server = GContext.container.Resolve<IConfig>().Get("EventApiURL", "");
            var accepted = new System.Net.Http.HttpClient { BaseAddress = new System.Uri(server) };
            var refused = new System.Net.Http.HttpClient { BaseAddress = new System.Uri(server) };
            Newtonsoft.Json.Linq.JObject Post(System.Net.Http.HttpClient other, string route, object body) => Newtonsoft.Json.Linq.JObject.Parse(
                other.PostAsync(route, new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body))).Result.Content.ReadAsStringAsync().Result);
            Post(accepted, "account/Login", new { playerId = "33AC0000000000A1" });
            Post(refused, "account/Login", new { playerId = "33RF0000000000A2" });
            Assert.Equal(0, (int)Post(accepted, "eventpartner/invite", new { PartnerId = me })["State"]);
            Assert.Equal(0, (int)Post(refused, "eventpartner/invite", new { PartnerId = me })["State"]);
            Assert.True(Session.RunUntil(() => partner.RequestPartners.Contains("33AC0000000000A1") && partner.RequestPartners.Contains("33RF0000000000A2")), "the invitations did not arrive");

            Home.Press(home, "safearea/RightPanel/layout/btn_fishbowl/btn", () => Object.FindObjectOfType<EventPartnerPanel>() != null);
            var panel = Object.FindObjectOfType<EventPartnerPanel>();
            Home.Press(panel, "mainPanel/application/btn_application", () => Object.FindObjectOfType<EventPartnerInvitedPanel>() != null);
            var requests = Object.FindObjectOfType<EventPartnerInvitedPanel>();
            // Each request's row shows the inviter's name (the default name of its id); the rows come one at a time.
            EventPartnerScrollViewItem Row(string id)
            {
                EventPartnerScrollViewItem row = null;
                Assert.True(Session.RunUntil(() => (row = System.Array.Find(requests.GetComponentsInChildren<EventPartnerScrollViewItem>(),
                    item => item.transform.parent != requests.transform && item.textName.text == "Angler#" + id.Substring(0, 5))) != null), id + " is not listed");
                return row;
            }
            var row = Row("33AC0000000000A1");
            Home.Press(row, row.btnYes.name, () => partner.Components.Exists(c => c.PartnerId == "33AC0000000000A1"));
            int slot = partner.Components.FindIndex(c => c.PartnerId == "33AC0000000000A1");
            Assert.Equal(me, (string)Post(accepted, "eventpartner/detail", new { })["Info"]["Partners"][slot.ToString()]);
            row = Row("33RF0000000000A2");
            Home.Press(row, row.btnNo.name, () => Object.FindObjectOfType<EventPartnerInvitedPanel>() == null);
            Assert.Empty(Post(refused, "eventpartner/detail", new { })["Info"]["InvitePartners"]);
            Assert.Empty(partner.RequestPartners);
            accepted.Dispose();
            refused.Dispose();
            Home.Press(panel, "btnClose", () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }
    }
}