using System;
using System.Reflection;
using asap.core;
using GameCore;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Fishing.Tests
{
    /// <summary>The mini games with acts of their own, each started from the home panel's button for it.</summary>
    public class MiniGameTests : ExceptionWatch
    {
        /// <summary>The act has gone and the fishing act's home panel is up again.</summary>
        private static bool Back<TAct>() where TAct : Component =>
            UnityEngine.Object.FindObjectOfType<TAct>() == null && UnityEngine.Object.FindObjectOfType<FishingAct>() != null
            && UIManager.Instance.IsShowingUI(UITypes.HomePanel);

        private static TMPro.TMP_Text Text(Component screen, string path) => screen.transform.Find(path).GetComponent<TMPro.TMP_Text>();

        /// <summary>
        /// The challenge (event 320): with the day's three matches played (and none running) the home panel, as it comes
        /// back after a catch, offers no match: its challenge button is hidden. On a new day it is shown again, and it offers
        /// the match on a map of the player's (101); the entry's button matches the player with nine robots and moves to the
        /// challenge act, whose panel shows the first stage's score (0/100) and whose enter button goes home to fish on that
        /// map; a catch there adds its points to the score, which the challenge's home button shows on its stage bar.
        /// </summary>
        [Fact]
        public void AChallengeCountsTheCatchesOnItsMap()
        {
            const string button = "safearea/RightPanel/layout/btn_challange";
            Assert.True(Home.Panel().transform.Find(button).gameObject.activeSelf);
            var challenge = GContext.container.Resolve<FishingChallengeCenter>();
            int played = challenge.challengeData.number;
            challenge.challengeData.number = challenge.challengeMatchConfig.DailyTimes;
            Catch();
            Assert.False(Home.Panel().transform.Find(button).gameObject.activeSelf);
            challenge.challengeData.number = played;
            Catch();

            var home = Home.Panel();
            Home.Press(home, button, () => UnityEngine.Object.FindObjectOfType<EventChallangeFacePopupPanel>() != null);
            Home.Press(UnityEngine.Object.FindObjectOfType<EventChallangeFacePopupPanel>(), "root/btn_enter/btn_green",
                () => UnityEngine.Object.FindObjectOfType<EventChallangePanel>() != null);
            Assert.Equal(1, challenge.ChallengeState());
            Assert.Equal(played + 1, challenge.challengeData.number);
            Assert.Equal(101, challenge.challengeData.mapId);
            Assert.Equal(9, challenge.challengeData.robotAccountList.Count);
            var panel = UnityEngine.Object.FindObjectOfType<EventChallangePanel>();
            Assert.True(Session.RunUntil(() => Text(panel, "root/title/bg_bar/text_progress").text == "0/100"), "the panel shows no score");
            Home.Press(panel, "root/btn_enter/btn_green", Back<FishingChallengeAct>);

            Catch();
            int score = challenge.challengeData.score;
            Assert.True(score > 0, "the catch added no points");
            // Back home, the challenge's button fills its stage bar to the score.
            var bar = Home.Panel().transform.Find(button + "/reward/bg_bar/bar").GetComponent<Image>();
            Assert.True(Session.RunUntil(() => Mathf.Approximately(bar.fillAmount, score / 100f)), "the home button does not show the score");
        }

        /// <summary>
        /// The sand dig (event 321): its home button enters the dig act, whose board is built from its stage's layout
        /// (Clamp3201: four sand cells) and whose panel shows the player's shovels (the event's welcome gift of five) and
        /// the stage's reward (500 coins); its close button goes home. (A dig is a tap on a cell found by a physics ray,
        /// which the engine stand-in does not cast.)
        /// </summary>
        [Fact]
        public void TheSandDigShowsItsShovelsAndStageReward()
        {
            var home = Home.Panel();
            Home.Press(home, "safearea/RightPanel/layout/btn_sanddig", () => UnityEngine.Object.FindObjectOfType<EventSandDigPanelLogic>() != null);
            var dig = GContext.container.Resolve<Script.RuntimeScript.DiggingGameManager>();
            Assert.True(Session.RunUntil(() => dig.GameState == Script.RuntimeScript.SandDigGameState.Going), "the board was not built");
            Assert.Equal(4, dig.BroadLogic.GetAllGrids().Count);
            var panel = UnityEngine.Object.FindObjectOfType<EventSandDigPanelLogic>();
            Session.RunUntil(() => false, 5);
            Assert.Equal(5, dig.DataModel.GetDigCount());
            Assert.Equal("5", Text(panel, "root/icon_ticket/Txt_num").text);
            var reward = panel.transform.Find("root/title/bg_bar/layout_reward/Obj_reward1").GetComponent<RewardItemNew>();
            Assert.Equal(1002, reward.id);
            Home.Press(panel, "root/Btn_close", Back<game.SandDigAct>);
        }

        /// <summary>
        /// The showdown (event 322): its home button enters the poker act, whose panel shows the event's ten welcome chips
        /// and the pot (100 coins); a deal takes a chip, guesses on the next card run until one fails (or all seven tiers
        /// are won), the round's coins are paid, and closing the round's reward adds its points (10 a round) to the points
        /// task, which the panel shows against its target (tbpokerpointreward 151001: 100). A deal without chips is refused.
        /// </summary>
        [Fact]
        public void AShowdownRoundTakesAChipAndPaysCoinsAndPoints()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var chips = GContext.container.Resolve<SmallGameData>();
            var points = GContext.container.Resolve<PokerScoreData>();
            Home.Press(home, "safearea/RightPanel/layout/btn_showdown", () => UnityEngine.Object.FindObjectOfType<EventShowDownPanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<EventShowDownPanel>();
            var ticket = Text(panel, "root/btn_deal/btn_1/Ani_Container/icon_ticket/text_num");
            Assert.True(Session.RunUntil(() => ticket.text == "10"), "the panel does not show the chips");
            Assert.Equal("100", panel.text_num.text);

            ulong gold = player.gold;
            Home.Press(panel, "root/btn_deal/btn_1", () => chips.GetCasinoToken() == 9);
            Assert.Equal("9", ticket.text);
            var larger = panel.transform.Find("root/btn_larger").GetComponent<CanvasGroup>();
            for (int i = 0; i < 8 && player.gold == gold; i++)
            {
                // The player guesses once the guess buttons take input again, until the round ends.
                Assert.True(Session.RunUntil(() => larger.blocksRaycasts || player.gold > gold), "the round stalled");
                if (player.gold == gold)
                    Home.Press(panel, "root/btn_larger/btn_3", () => !larger.blocksRaycasts);
            }
            Assert.True(player.gold >= gold + 100, "the round paid no coins");
            // A round gives 10 points, and the sixth and seventh tiers 10 more each.
            Home.Press(panel, "root/RewardPanel/root_success/reward/btn_play/btn_green", () => points.Score >= 10);
            Assert.True(Session.RunUntil(() => Text(panel, "root/middle/btn_bubble_task/text_progress").text == $"{points.Score}/100"), "the points task does not show the points");

            // Without chips the deal is refused: nothing is taken and no card is dealt.
            var deal = panel.transform.Find("root/btn_deal").GetComponent<CanvasGroup>();
            Assert.True(Session.RunUntil(() => deal.blocksRaycasts), "the panel did not return to the deal");
            chips.AddCasinoToken(-chips.GetCasinoToken());
            Home.Press(panel, "root/btn_deal/btn_1");
            Assert.Equal(0, chips.GetCasinoToken());
            Assert.True(deal.blocksRaycasts);
            Home.Press(panel, "root/btn_close", Back<SmallGameAct>);
        }

        /// <summary>
        /// Showdown points that a grant brings (item 2007) past the points task's last target (tbpokerpointreward: 100, no
        /// next target) finish the task, which is saved with the points left over; a later grant's points are kept too.
        /// </summary>
        [Fact]
        public void ShowdownPointsPastTheLastTargetFinishThePointsTask()
        {
            Home.Panel();
            var points = GContext.container.Resolve<PokerScoreData>();
            var items = GContext.container.Resolve<PlayerItemData>();
            int score = points.Score;
            EngineLoop.NextFrame(() => items.AddItemCount(2007, 105));
            Assert.True(Session.RunUntil(() => points.IsAllTaskFinished), "the points task is not finished");
            Assert.Equal($"{{\"Score\":{score + 5},\"CurrentTaskID\":0}}", PlayFabMgr.Instance.GetLocalData("PokerScoreData"));
            EngineLoop.NextFrame(() => items.AddItemCount(2007, 10));
            Assert.True(Session.RunUntil(() => PlayFabMgr.Instance.GetLocalData("PokerScoreData").Contains($":{score + 15},")), "the points were not kept");
            EngineLoop.NextFrame(points.ResetData);
            Assert.True(Session.RunUntil(() => !points.IsAllTaskFinished));
        }

        /// <summary>
        /// The pinball (event 323): its home button (view data: HomeBtnPinball) enters the pinball act, whose panel shows
        /// the event's ten welcome balls and the first reward tier (50 points for 200 coins); its close button goes home.
        /// (A ball is launched by pulling the firing pin, found by a 2D physics ray, and it scores by colliding; the engine
        /// stand-in does neither.)
        /// </summary>
        [Fact]
        public void ThePinballShowsItsBallsAndRewardTier()
        {
            var home = Home.Panel();
            Home.Press(home, "safearea/RightPanel/layout/btn_pinball", () => UnityEngine.Object.FindObjectOfType<game.EventPinballPanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<game.EventPinballPanel>();
            Assert.True(Session.RunUntil(() => Text(panel, "root/icon_pinball/Txt_num").text == "10"), "the panel does not show the balls");
            Assert.Equal(10, GContext.container.Resolve<game.EventPinballDataManager>().GetToken());
            Assert.Equal("0/50", Text(panel, "root/title/bg_reward/bg_bar/text_num").text);
            Assert.Equal(1002, panel.transform.Find("root/title/bg_reward/bg_bar/Obj_reward").GetComponent<RewardItemNew>().id);
            Home.Press(panel, "root/Btn_close", Back<game.FishingPinballAct>);
        }

        /// <summary>
        /// The duel (event 324): its home button opens the duel lobby, which shows the five welcome tickets against the
        /// stake (5/1) and the player's 100 trophies; the match button matches a robot and loads the duel act on the
        /// drawn map (101), taking a ticket. There a catch scores its points; when the duel's time is up the robot,
        /// which lands every fish of its two, has more, and the result shows the loss: the trophies drop by the tier's
        /// 10, which the lobby shows again when its claim button leads back; its shop lists the duel tokens' offers and its
        /// tiers pop-up the seven tiers (tbeventsolomain). A match without tickets is refused; the close button goes home.
        /// </summary>
        [Fact]
        public void ADuelTakesATicketAndScoresTrophies()
        {
            var home = Home.Panel();
            var events = GContext.container.Resolve<FishingEventData>();
            Home.Press(home, "safearea/RightPanel/layout/btn_fishingduel", () => UnityEngine.Object.FindObjectOfType<EventFishingDuelPanel>() != null);
            var lobby = UnityEngine.Object.FindObjectOfType<EventFishingDuelPanel>();
            Assert.True(Session.RunUntil(() => Text(lobby, "root/MiddlePanel/icon_ticket/text_num").text == "5/1"), "the lobby does not show the tickets");
            Assert.Equal("100", Text(lobby, "root/MiddlePanel/rank/bg_bar/text_progress").text);
            // The tiers pop-up lists the seven tiers from their lowest trophies and opens on the player's (tier 1).
            Home.Press(lobby, "root/MiddlePanel/rank/text_rank/btn_questionmark", () => UnityEngine.Object.FindObjectOfType<EventFishingDuelRankPopupPanel>() != null);
            var tiers = Home.Shown<EventFishingDuelRankPopupPanel>();
            Session.RunUntil(() => false, 5);
            Assert.True(tiers.transform.Find("root/rank1/btn_green/selected").gameObject.activeSelf);
            Assert.Equal("2000", Text(tiers, "root/rank7/btn_green/text_point").text);
            Home.Press(tiers, "btn_close", () => UnityEngine.Object.FindObjectOfType<EventFishingDuelRankPopupPanel>() == null);

            Home.Press(lobby, "root/MiddlePanel/btn_confirm/btn_green", () => UnityEngine.Object.FindObjectOfType<FishingDuelAct>() != null);
            Assert.Equal(4, events.duelData.tickets);
            Assert.Equal(101, events.duelData.mapId);
            var area = Home.Shown<EventFishingDuelArea>();
            var duel = GContext.container.Resolve<FishingDuelManager>();
            Session.RunUntil(() => false, 10);
            Tap(area.transform.Find("root/DownPanel/btn_play").GetComponent<Button>(), () => FishingPanel_Advanced.Instance?.drawButton?.gameObject.activeInHierarchy == true);
            Touchscreen.Press(FishingPanel_Advanced.Instance.drawButton.gameObject, new Vector2(540, 300));
            Assert.True(Session.RunUntil(() => duel.curPTS > 0), "the catch scored nothing");
            Touchscreen.Release();
            Assert.True(Session.RunUntil(() => area.GetComponentInChildren<EventFishingDuelTopArea>().text_point_myself.text == duel.curPTS.ToString()), "the duel does not show the points");

            var result = Home.Shown<EventFishingDuelRewardPanel>();
            Assert.True(duel.enermyPTS > duel.curPTS);
            Assert.True(result.transform.Find("root_fail").gameObject.activeSelf);
            Assert.Equal(90, events.duelData.progress);
            Home.Press(result, "root_fail/btn_confirm/btn_green", Back<FishingDuelAct>);
            lobby = Home.Shown<EventFishingDuelPanel>();
            Assert.True(Session.RunUntil(() => Text(lobby, "root/MiddlePanel/rank/bg_bar/text_progress").text == "90"), "the lobby does not show the trophies");

            // The lobby's shop lists the duel tokens' two offers at their prices.
            Home.Press(lobby, "root/MiddlePanel/btn_advert", () => UnityEngine.Object.FindObjectOfType<EventFishingduelShopPopupPanel>() != null);
            var shop = UnityEngine.Object.FindObjectOfType<EventFishingduelShopPopupPanel>();
            Session.RunUntil(() => false, 5);
            var offers = Array.FindAll(shop.GetComponentsInChildren<PvpStoreItem>(), item => item.gameObject.activeSelf);
            var price = typeof(PvpStoreItem).GetField("btn_buy_text", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(new[] { "5", "10" }, Array.ConvertAll(offers, item => ((TMPro.TMP_Text)price.GetValue(item)).text));
            Home.Press(shop, "btn_close", () => UnityEngine.Object.FindObjectOfType<EventFishingduelShopPopupPanel>() == null);

            // Without tickets the match is refused: the lobby stays, nothing is taken.
            events.duelData.tickets = 0;
            Home.Press(lobby, "root/MiddlePanel/btn_confirm/btn_green");
            Assert.True(lobby.transform.Find("root/MiddlePanel").gameObject.activeSelf);
            Assert.False(lobby.transform.Find("root/matchingPanel").gameObject.activeSelf);
            Assert.Equal(0, events.GetDuelTickets());
            // The close button gives up the duel's manager and brings the home panel back up, its script alive and shown.
            Home.Press(lobby, "root/btn_close", () => UnityEngine.Object.FindObjectOfType<EventFishingDuelPanel>() == null && UIManager.Instance.IsShowingUI(UITypes.HomePanel)
                && UnityEngine.Object.FindObjectOfType<HomePanel>()?.gameObject.activeInHierarchy == true);
            Assert.Null(GContext.container.Resolve<FishingDuelManager>());
        }

        /// <summary>
        /// The shooting range (event 325): its entry (view data: ShootingRangeEntranceButton) enters the act its main row's
        /// scene names, ShootingRangeAct, whose panel shows the event's five welcome rounds of ammo and the stage's top
        /// prize (30 gems); the supply button opens the chain pack, whose first, free pack grants its five rounds and 200
        /// coins; the close buttons go home. (A shot picks its target by a physics ray, which the engine stand-in does
        /// not cast.)
        /// </summary>
        [Fact]
        public void TheShootingRangesFreeChainPackGivesAmmo()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            var range = GContext.container.Resolve<EventShootingRangeData>();
            Home.Press(home, "safearea/RightPanel/layout/btn_shootingrange", () => UnityEngine.Object.FindObjectOfType<WinterShootingRangePanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<WinterShootingRangePanel>();
            Assert.True(Session.RunUntil(() => Text(panel, "textAmmoCount").text == "5"), "the panel does not show the ammo");
            Assert.Equal(1005, panel.transform.Find("rewards/reward1").GetComponent<RewardItemNew>().id);

            ulong gold = player.gold;
            Home.Press(panel, "btnSupply", () => UnityEngine.Object.FindObjectOfType<ShootingChainPackPanel>() != null);
            var chain = UnityEngine.Object.FindObjectOfType<ShootingChainPackPanel>();
            Home.Press(chain, "content/item1/Item/btn_buy/btn_green", () => range.AmmoCount == 10);
            Assert.Equal(gold + 200, player.gold);
            Assert.Equal(1, range.ChainProgress);
            Home.CloseReward(3205);
            Home.Press(chain, "btnClose", () => UnityEngine.Object.FindObjectOfType<ShootingChainPackPanel>() == null);
            Home.Press(panel, "btnClose", Back<ShootingRangeAct>);
        }

        /// <summary>
        /// The drill (event 326): its entry (view data: EventBreakEntranceButton) enters the drill act, whose panel shows
        /// the event's ten welcome tickets and each tunnel's gem task (0/2); drilling the first tunnel takes its ticket,
        /// counts its gem to the task, whose bar shows it once the drill breaks the gem's block (1/2), and grants its block
        /// of 50 coins, which the act's stash shows when it ends. A drill
        /// without tickets is refused and offers the chain pack.
        /// </summary>
        [Fact]
        public void ADrillTakesATicketAndCountsItsGem()
        {
            var home = Home.Panel();
            var player = GContext.container.Resolve<PlayerData>();
            Home.Press(home, "safearea/RightPanel/layout/btn_drill", () => UnityEngine.Object.FindObjectOfType<EventDrillPanel>() != null);
            var panel = UnityEngine.Object.FindObjectOfType<EventDrillPanel>();
            var drill = EventBreakAct.DrillModel;
            Assert.True(Session.RunUntil(() => Text(panel, "root/task1/textProgress").text == "0/2"), "the panel does not show the task");
            Assert.Equal("10", Text(panel, "textTicketCount").text);

            ulong gold = player.gold;
            Home.Press(panel, "root/tunnel1/btnDrill", () => drill.TicketCount == 9);
            Assert.Equal("9", Text(panel, "textTicketCount").text);
            Assert.Equal(1, drill.TaskInfoList[0].CurrentGemProgress);
            Assert.Equal(gold + 50, player.gold);
            // The drill reaches the block that dropped into the tunnel and breaks it: its gem flies to the task's bar.
            Assert.True(Session.RunUntil(() => Text(panel, "root/task1/textProgress").text == "1/2"), "the task bar does not show the gem");

            // Without tickets the drill is refused, and the chain pack is offered.
            drill.AddTicket(-drill.TicketCount);
            Home.Press(panel, "root/tunnel1/btnDrill", () => UnityEngine.Object.FindObjectOfType<ChainPackPanel>() != null);
            Assert.Equal(0, drill.TicketCount);
            Assert.Equal(1, drill.TaskInfoList[0].CurrentGemProgress);
            Home.Press(UnityEngine.Object.FindObjectOfType<ChainPackPanel>(), "btnClose", () => UnityEngine.Object.FindObjectOfType<ChainPackPanel>() == null);
            Home.Press(panel, "btnClose", Back<EventBreakAct>);
            Home.CloseReward(1002);
        }

        /// <summary>
        /// The boat washing (event 327): its home button enters the washing act on the event's first step (tbeventwashing
        /// 3201) with its ten welcome tokens, and the act loads its garage scene, Garage. The washing's controller and
        /// panel come from that engine scene, which is not written, so the act stops there; the test goes home as the
        /// panel's close button would.
        /// </summary>
        [Fact]
        public void TheBoatWashingRunsToItsGarageScene()
        {
            var home = Home.Panel();
            var washing = GContext.container.Resolve<game.EventWashingDataManager>();
            Home.Press(home, "safearea/RightPanel/layout/btn_washing", () => UnityEngine.Object.FindObjectOfType<game.FishingYachtAct>() != null);
            Assert.True(Session.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetSceneByName("Garage").isLoaded), "the garage scene was not loaded");
            Assert.Equal(3201, washing.WashingData.StepID);
            Assert.Equal(10, washing.GetToken());
            EngineLoop.NextFrame(() => GContext.Publish(new game.UnloadActToNextAct("FishingAct")));
            Assert.True(Session.RunUntil(Back<game.FishingYachtAct>), "the act did not end");
        }

        /// <summary>
        /// The potion (event 328): its home button (view data: HomeBtnPotion) enters the potion act on the event's first
        /// level (tbeventpotionstage 3201) with its ten welcome tokens, and the act loads its scene, potion, then waits for
        /// the scene's controller and panel to report ready. They come from that engine scene, which is not written, so
        /// the act stops there; the test goes home as the panel's close button would.
        /// </summary>
        [Fact]
        public void ThePotionRunsToItsScene()
        {
            var home = Home.Panel();
            var potion = GContext.container.Resolve<game.EventPotionDataManager>();
            Home.Press(home, "safearea/RightPanel/layout/btn_potion", () => UnityEngine.Object.FindObjectOfType<game.FishingPotionAct>() != null);
            Assert.True(Session.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetSceneByName("potion").isLoaded), "the potion scene was not loaded");
            Assert.Equal(3201, potion.PotionData.LevelID);
            Assert.Equal(10, potion.GetToken());
            Assert.False(game.FishingPotionAct.IsInitControllerComplete);
            EngineLoop.NextFrame(() => GContext.Publish(new game.UnloadActToNextAct("FishingAct")));
            Assert.True(Session.RunUntil(Back<game.FishingPotionAct>), "the act did not end");
        }

        /// <summary>A catch from the home panel's play button (as CatchTests makes it), back to the home panel.</summary>
        private static void Catch()
        {
            var home = Home.Panel();
            var fishing = GContext.container.Resolve<FishingData>();
            Tap(home.transform.Find("DownMiddlePanel/btn_play").GetComponent<Button>(), () => FishingPanel_Advanced.Instance?.drawButton?.gameObject.activeInHierarchy == true);
            Touchscreen.Press(FishingPanel_Advanced.Instance.drawButton.gameObject, new Vector2(540, 300));
            Assert.True(Session.RunUntil(() => UIManager.Instance.IsShowingUI(UITypes.FishingRewardPanel)), "no catch");
            Touchscreen.Release();
            var reward = UnityEngine.Object.FindObjectOfType<FishingRewardPanel>();
            Session.RunUntil(() => false, 10);
            var play = (Button)typeof(FishingRewardPanel).GetField("playButton", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(reward);
            Tap(play, () => UIManager.Instance.IsShowingUI(UITypes.HomePanel));
        }

        private static void Tap(Button button, Func<bool> done)
        {
            EngineLoop.NextFrame(() => button.onClick.Invoke());
            Assert.True(Session.RunUntil(done), "nothing came of pressing " + button.name);
        }
    }
}
