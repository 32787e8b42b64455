using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>
    /// The conquest (神脉之战, 111), the encounter (奇遇, 112) and the top rank (登仙榜, 119), each opened
    /// from its entry with every system open, on the stand-in's own answers, then with the server's data.
    /// </summary>
    public class ConquerEncounterTopRankTests : ExceptionWatch
    {
        private RpgServer Open() => MainViewEntryTests.AllSystemsOpen(300);

        private static void Press(string name, Transform under = null) => MainViewEntryTests.Press(name, under);

        private static T Window<T>() where T : Window, new() => MainViewEntryTests.Window<T>();

        private static string TextAt(Transform root, string path) => root.Find(path).GetComponent<Text>().text;

        private static bool Sent(RpgServer server, int asked, int modId, int messageId) => ActivityHallTests.Sent(server, asked, modId, messageId);

        private static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        private const string Energy = "MainArea/Container/TopContainer/cost_count";

        private const string Online = "MainArea/Container/TopContainer/suzerain_txt/AllText/online";

        /// <summary>
        /// With the server's data (83/1: 2 energy, hero 7001 recommended), the conquest window's go button opens the
        /// target list, whose conquer button asks for the target's overlord (83/3); the server has none (83/7), the
        /// confirmation sends the challenge (83/4), and the server accepts it (83/9).
        /// </summary>
        internal static ConquerFight Challenge(RpgServer server, ConquerMainWindow conquer)
        {
            server.Send(RpgStart.Account, 83, 1, 2, 0, 1, 1, MainViewEntryTests.Profile(7001), false, 0);
            Assert.True(RpgStart.RunUntil(() => TextAt(conquer.Transform, Energy) == "2"));
            Press("ToBtn", conquer.Transform);
            ConquerFight targets = Window<ConquerFight>();
            Assert.True(RpgStart.RunUntil(() => targets.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "Name_Txt" && t.text == "hero7001")));
            int asked = server.Received.Count;
            Press("Go", targets.Transform);
            Assert.True(Sent(server, asked, 83, 3));
            server.Send(RpgStart.Account, 83, 7);
            PopConfirmWindow confirm = Window<PopConfirmWindow>();
            Press("Ok_Btn", confirm.Transform);
            Assert.True(Sent(server, asked, 83, 4));
            server.Send(RpgStart.Account, 83, 9, Now);
            return targets;
        }

        /// <summary>The main view's conquest icon opens its window, which asks for the hero's conquest (83/0) and shows no energy.</summary>
        private static ConquerMainWindow OpenConquest(RpgServer server)
        {
            int asked = server.Received.Count;
            Press("CONQUER");
            ConquerMainWindow conquer = Window<ConquerMainWindow>();
            Assert.True(Sent(server, asked, 83, 0));
            Assert.True(RpgStart.RunUntil(() => TextAt(conquer.Transform, Energy) == "0"));
            return conquer;
        }

        /// <summary>
        /// The conquest: the main view's conquest icon opens its window, which asks for the hero's
        /// conquest (83/0) and shows the stand-in's answer (no energy, no vassals); its overlord rule button
        /// shows the rule's lines. The server's challenge (Challenge) spends an energy.
        /// </summary>
        [Fact]
        public void TheConquestIconOpensTheConquestAndItsChallengeEntersTheFight()
        {
            RpgServer server = Open();
            ConquerMainWindow conquer = OpenConquest(server);
            Press("righticon", conquer.Transform);
            ContentPopWindow rule = Window<ContentPopWindow>();
            Assert.True(RpgStart.RunUntil(() => rule.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "Txt" && t.text != "")));
            Press("CloseBtn", rule.Transform);
            NoExceptions();
            ConquerFight targets = Challenge(server, conquer);
            Assert.True(RpgStart.RunUntil(() => TextAt(conquer.Transform, Energy) == "1"));
            Press("close", targets.Transform);
            Assert.True(RpgStart.RunUntil(() => targets.State == ViewState.Hidden || targets.State == ViewState.Desotryed));
            MainViewEntryTests.Back(conquer);
            NoExceptions();
        }

        /// <summary>
        /// The server's overlord (83/1: hero 7002, last online two days ago) shows on the conquest window as
        /// offline for 2 days (2天前); the server's breaking free (83/16, type 0) takes it away.
        /// </summary>
        [Fact]
        public void TheConquestShowsHowLongItsOverlordHasBeenOffline()
        {
            RpgServer server = Open();
            ConquerMainWindow conquer = OpenConquest(server);
            server.Send(RpgStart.Account, 83, 1, 3, 0, 0, 0, true, MainViewEntryTests.Profile(7002), Now - 2 * 86400000L - 60000, new PrizeProto(), 0);
            Assert.True(RpgStart.RunUntil(() => TextAt(conquer.Transform, Energy) == "3"));
            Assert.Equal("<color=#84817f>2天前</color>", TextAt(conquer.Transform, Online));
            server.Send(RpgStart.Account, 83, 16, 0, MainViewEntryTests.Profile(7002));
            Assert.True(RpgStart.RunUntil(() => ConquerData.Ins.GetBoss() == null));
            MainViewEntryTests.Back(conquer);
            NoExceptions();
        }

        /// <summary>
        /// The encounter: the stand-in has none (84/0), so its flying icon stays hidden; the server's
        /// encounter (84/0: JiuLi 1 for an hour) shows it, and the icon opens the encounter window
        /// with its prize (item 1001, JiuLi prize 1). Its go button starts the encounter (84/1), and
        /// the server's start (84/2) ends it here: the window and the icon close.
        /// </summary>
        [Fact]
        public void TheEncounterIconOpensTheEncounterAndItsGoButtonStartsIt()
        {
            RpgServer server = Open();
            Assert.Null(MainViewEntryTests.Entry("ENCOUNTER"));
            server.Send(RpgStart.Account, 84, 0, 1, 1, Now + 3600000);
            Assert.True(RpgStart.RunUntil(() => MainViewEntryTests.Entry("ENCOUNTER") != null));
            Press("ENCOUNTER");
            EncounterWindow encounter = Window<EncounterWindow>();
            Assert.Equal("jiuli", TextAt(encounter.Transform, "MainArea/titleTxt"));
            Assert.Single(encounter.Transform.Find("MainArea/prizeGroup/Viewport/Content").Cast<Transform>(), t => t.gameObject.activeSelf);
            NoExceptions();
            int asked = server.Received.Count;
            Press("gotoBtn", encounter.Transform);
            Assert.True(Sent(server, asked, 84, 1));
            server.Send(RpgStart.Account, 84, 2, 1, 1);
            Assert.True(RpgStart.RunUntil(() => (encounter.State == ViewState.Hidden || encounter.State == ViewState.Desotryed)
                && MainViewEntryTests.Entry("ENCOUNTER") == null));
            NoExceptions();
        }

        /// <summary>
        /// The top rank: the stand-in has no event (86/0); with the server's (86/0: event 1 for a day,
        /// the item rank of item 1001, places 1 to 3 winning 100 of item 1) listed in the entrance, the
        /// entrance's item opens the top rank window on its prizes (the tier 1-3), and the rank it asks
        /// for (34/0) is shown from the server's answer (34/1: hero 5001 first with 5).
        /// </summary>
        [Fact]
        public void TheEntranceOpensTheTopRankWithItsPrizesAndTheServersRank()
        {
            RpgServer server = Open();
            var prize = new PrizeProto();
            prize.Type.Add(1);
            prize.Value.Add(100);
            server.Send(RpgStart.Account, 86, 0, new RushRankProto { Id = 1 }, Now - 3600000, Now + 86400000, 0, 1,
                1, 1, (int)RankingType.TopRankProp, 1001, 1, 1, 3, 0L, prize, 6, "bg", "bottom", "", "登仙榜", "desc", "0");
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<TopRankData>.Ins.GetTopRank(1) != null));
            int asked = server.Received.Count;
            ActivityHallTests.Enter(server, SystemId.TOP_RANK, 1);
            TopRankMainWindow rank = Window<TopRankMainWindow>();
            Assert.True(RpgStart.RunUntil(() => rank.Transform.GetComponentsInChildren<Text>().Any(t => t.text.EndsWith(">1-3</color>"))));
            Assert.True(Sent(server, asked, RankCMD.MOD_ID, RankCMD.C2S_RANK));
            NoExceptions();
            server.Send(RpgStart.Account, RankCMD.MOD_ID, RankCMD.S2C_RANK_OK, 0, (int)RankingType.TopRankProp, 0, 0, 0, 1, 0, MainViewEntryTests.Profile(5001), 5);
            Assert.True(RpgStart.RunUntil(() => TextAt(rank.Transform, "MainArea/TabInfo/TopGroup/No1/Name").EndsWith("hero5001")));
            MainViewEntryTests.Back(rank);
            ActivityHallTests.EntranceOver(server);
            server.Send(RpgStart.Account, 86, 0);
            NoExceptions();
        }
    }
}
