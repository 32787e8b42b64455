using System.Linq;
using System.Text.RegularExpressions;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using StandIns;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The shop and chat windows, opened after the login from the main view's own buttons.</summary>
    public class ShopChatTests : ExceptionWatch
    {
        private static Button Entry(string name) => MainViewEntryTests.Entry(name);

        /// <summary>Each shown item of that name under the root: the texts at these paths, joined by '='.</summary>
        private static string[] Rows(Transform root, string item, params string[] paths) => root.GetComponentsInChildren<Transform>()
            .Where(t => t.name == item && t.gameObject.activeInHierarchy)
            .Select(t => string.Join("=", paths.Select(p => Regex.Replace(t.Find(p).GetComponent<Text>().text, "<[^>]+>", "")))).ToArray();

        /// <summary>
        /// The shops on the stand-in's own offers (6/4), every system open: the shop entry opens the shop, whose
        /// recommended tab lists its two packs with their prices (银两礼包 for 60, 绑金礼包 for 100) and whose currency
        /// tab (system 85) lists, after the charge packs, its two offers (10000 of silver for 10, 100 of bound gold for 100); the
        /// event hall's arena shop shows its offer's price, the 3v3 shop and the team dungeon's shop list theirs (a
        /// price shown red while the hero lacks the currency), none with an exception.
        /// </summary>
        [Fact]
        public void TheShopsListTheStandInsOffers()
        {
            MainViewEntryTests.AllSystemsOpen(300);
            MainViewEntryTests.Press("商店");
            ShopMainWindow shop = MainViewEntryTests.Window<ShopMainWindow>();
            shop.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>().First(t => t.name == "ToggleEX1").isOn = true;
            Transform recommended = MainViewEntryTests.View<ShopRecommendView>().Transform;
            Assert.True(RpgStart.RunUntil(() => Rows(recommended, "ShopPackItem(Clone)", "Name").Contains("绑金礼包")));
            Assert.Subset(Rows(recommended, "ShopPackItem(Clone)", "Name", "CostBtnGroup/CostBtn/Cost/CostNum").ToHashSet(), new[] { "银两礼包=60", "绑金礼包=100" }.ToHashSet());
            shop.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>().First(t => t.name == "ToggleEX5").isOn = true;
            Assert.Subset(Rows(MainViewEntryTests.View<ShopCurrencyView>().Transform, "shopcurrencyitem(Clone)", "CountTxt", "Cost/CostTxt").ToHashSet(), new[] { "10,000=10", "100=100" }.ToHashSet());
            MainViewEntryTests.Back(shop);
            MainViewEntryTests.Press("活动大厅");
            EventHallWindow hall = MainViewEntryTests.Window<EventHallWindow>();
            MainViewEntryTests.Press("ArenaItem3", MainViewEntryTests.View<ArenaMainWindow>().Transform);
            ArenaRankWindow arena = MainViewEntryTests.Window<ArenaRankWindow>();
            MainViewEntryTests.Press("ShopBtn", arena.Transform);
            ArenaShopWindow arenaShop = MainViewEntryTests.Window<ArenaShopWindow>();
            Assert.Equal("10", arenaShop.Transform.Find("MainArea/TopContainer/TopBtn/Cost/CostNum").GetComponent<Text>().text);
            MainViewEntryTests.Back(arenaShop);
            MainViewEntryTests.Back(arena);
            MainViewEntryTests.Press("ArenaItem2", MainViewEntryTests.View<ArenaMainWindow>().Transform);
            HighArenaEntranceWindow highArena = MainViewEntryTests.Window<HighArenaEntranceWindow>();
            MainViewEntryTests.Press("ShopBtn", highArena.Transform);
            HighArenaShopWindow highArenaShop = MainViewEntryTests.Window<HighArenaShopWindow>();
            Assert.Equal(new[] { "10", "20" }, Rows(highArenaShop.Transform, "guildshopitem(Clone)", "CostNum"));
            MainViewEntryTests.Back(highArenaShop);
            MainViewEntryTests.Back(highArena);
            MainViewEntryTests.Back(hall);
            MainViewEntryTests.Press("副本");
            DungeonMainWindow dungeon = MainViewEntryTests.Window<DungeonMainWindow>();
            dungeon.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>()[1].isOn = true;
            MainViewEntryTests.Press("TreasureBtn", MainViewEntryTests.View<TeamDungeonVeiw>().Transform);
            TeamShopWindow teamShop = MainViewEntryTests.Window<TeamShopWindow>();
            Assert.Subset(Rows(teamShop.Transform, "guildshopitem(Clone)", "CostNum").ToHashSet(), new[] { "5", "10" }.ToHashSet());
            MainViewEntryTests.Back(teamShop);
            MainViewEntryTests.Back(dungeon);
            NoExceptions();
        }

        /// <summary>
        /// The shop: the server's offer config (6/4, one recommended offer with one free claim) and buy
        /// history (6/2) fill the shop data; the main view's shop entry opens the shop on its
        /// recommended tab, among its 8 tabs, showing the offer; its free button sends the buy (6/0);
        /// the server's buy answer (6/1) gives the offer its history: its free claim is used up and its price shows;
        /// the shop closed, its prize shows.
        /// </summary>
        [Fact]
        public void TheShopShowsItsTabsAndAnOfferAndItsBuyIsAnswered()
        {
            RpgServer server = MainViewEntryTests.Started();
            server.Send(RpgStart.Account, 6, 4, true, new Proto.ShopClientProto { Id = 1, ShopType = (int)ShopType.Recommend, PackName = "新手礼包", FreeCount = 1, CostTypes = "1=10", Prize = new Proto.PrizeProto() });
            server.Send(RpgStart.Account, 6, 2, new Proto.ShopDataProto());
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<ShopData>.Ins.GetCommodityInfoById(1) != null && Entry("商店") != null));
            Entry("商店").onClick.Invoke();
            var windows = Singleton<WindowManager>.Ins;
            Assert.True(RpgStart.RunUntil(() => windows.Get<ShopMainWindow>()?.State == ViewState.Showed));
            ShopMainWindow window = windows.Get<ShopMainWindow>();
            Assert.Equal(8, window.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>().Length);
            // The shop opens on the tab it was last left on: its first tab, the recommended offers.
            window.Transform.GetComponentsInChildren<HotUpdate.UIExtern.ToggleEX>().First(t => t.name == "ToggleEX1").isOn = true;
            Assert.True(RpgStart.RunUntil(() => Object.FindObjectsOfType<Transform>().Any(t => t.name == "ShopPackItem(Clone)" && t.gameObject.activeInHierarchy)));
            Transform offer = Object.FindObjectsOfType<Transform>().First(t => t.name == "ShopPackItem(Clone)" && t.gameObject.activeInHierarchy);
            Assert.Contains(offer.GetComponentsInChildren<Text>(), t => t.name == "Name" && t.text == "新手礼包");
            int asked = server.Received.Count;
            offer.GetComponentsInChildren<Button>().Last(b => b.name.StartsWith("CostBtn") && b.gameObject.activeInHierarchy).onClick.Invoke();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 6 && r.MessageId == 0)));
            server.Send(RpgStart.Account, 6, 1, 1, 0, 1, new Proto.BuyHistoryProto { ShopItemID = 1, Count = 1 });
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<ShopData>.Ins.GetCommodityInfoById(1).historyProto?.Count == 1));
            Assert.True(RpgStart.RunUntil(() => offer.GetComponentsInChildren<Text>().Any(t => t.name == "CostNum" && t.text == "10")));
            Assert.DoesNotContain(offer.GetComponentsInChildren<Text>(), t => t.name == "FreeTxt");
            MainViewEntryTests.Back(window);
            // the offer's prize, queued while the shop was shown
            MainViewEntryTests.Back(MainViewEntryTests.Window<CommonPrizeWindow>());
        }

        /// <summary>
        /// Chat: the main view's chat bar opens the chat window on the world channel; a message typed
        /// and sent goes out as the chat request (15/1); a world message the server sends (15/3, from
        /// another hero) is listed with its sender's name.
        /// </summary>
        [Fact]
        public void TheChatSendsATypedMessageAndShowsOneReceived()
        {
            RpgServer server = MainViewEntryTests.Started();
            Entry("ChatBg_Btn").onClick.Invoke();
            var windows = Singleton<WindowManager>.Ins;
            Assert.True(RpgStart.RunUntil(() => windows.Get<ChatWindow>()?.State == ViewState.Showed));
            ChatWindow window = windows.Get<ChatWindow>();
            window.inputField.text = "你好";
            int asked = server.Received.Count;
            window.Transform.GetComponentsInChildren<Button>().First(b => b.name == "Send_Btn" || b.name == "SendBtn").onClick.Invoke();
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 15 && r.MessageId == 1
                && System.Text.Encoding.UTF8.GetString(r.Body).Contains("你好"))));
            var sender = new Proto.ChatHeroProfileProto { TargetID = new Proto.HeroIDProto { PlatformID = 1, ServerID = 1, HeroID = 77 }, TargetName = Google.Protobuf.ByteString.CopyFromUtf8("路人"), Level = 5 };
            server.Send(RpgStart.Account, 15, 3, 1, "大家好", sender, false);
            Assert.True(RpgStart.RunUntil(() => window.Transform.GetComponentsInChildren<Text>().Any(t => t.name == "cback" && t.text == "大家好")));
            Assert.Contains(window.Transform.GetComponentsInChildren<Text>(), t => t.name == "name" && t.text == "路人");
            MainViewEntryTests.Back(window);
        }

        /// <summary>
        /// Japanese typed in the chat's field, kana with the ideographic comma and full stop, is kept whole when
        /// the field is left; the end-of-edit filter takes out only the emoji 〽 after it. (Not sent: the world
        /// channel's send cooldown belongs to the send test.)
        /// </summary>
        [Fact]
        public void KanaAndCjkPunctuationTypedInTheChatAreKept()
        {
            MainViewEntryTests.Started();
            Entry("ChatBg_Btn").onClick.Invoke();
            var windows = Singleton<WindowManager>.Ins;
            Assert.True(RpgStart.RunUntil(() => windows.Get<ChatWindow>()?.State == ViewState.Showed));
            ChatWindow window = windows.Get<ChatWindow>();
            window.inputField.ActivateInputField();
            window.inputField.text = "こんにちは、世界。〽";
            window.inputField.DeactivateInputField();
            Assert.Equal("こんにちは、世界。", window.inputField.text);
            MainViewEntryTests.Back(window);
        }

        /// <summary>
        /// The cross-server channel asks for ascension (chatOpen row 2): with the hero ascended by the server's
        /// awakening (73/0: stage 1), a message typed there and sent goes out as the chat request (15/1). The
        /// chat goes back to the world channel and the hero to stage 0.
        /// </summary>
        [Fact]
        public void AnAscendedHeroSpeaksInTheCrossServerChannel()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(300, 73);
            server.Send(RpgStart.Account, 73, 0, new Proto.AwakenProto { Stage = 1 });
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<AwakenData>.Ins.Stage == 1));
            Entry("ChatBg_Btn").onClick.Invoke();
            var windows = Singleton<WindowManager>.Ins;
            Assert.True(RpgStart.RunUntil(() => windows.Get<ChatWindow>()?.State == ViewState.Showed));
            ChatWindow window = windows.Get<ChatWindow>();
            // the tabs' group keeps one tab on: the one left goes off as the other goes on
            void Switch(string from, string to)
            {
                window.Transform.GetComponentsInChildren<Toggle>(true).First(t => t.name == from).isOn = false;
                window.Transform.GetComponentsInChildren<Toggle>(true).First(t => t.name == to).isOn = true;
            }
            Switch("c_shijie", "c_kuafu");
            window.inputField.text = "飞升了";
            int asked = server.Received.Count;
            window.Transform.GetComponentsInChildren<Button>().First(b => b.name == "Send_Btn" || b.name == "SendBtn").onClick.Invoke();
            bool sent = RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 15 && r.MessageId == 1
                && System.Text.Encoding.UTF8.GetString(r.Body).Contains("飞升了")));
            Switch("c_kuafu", "c_shijie");
            MainViewEntryTests.Back(window);
            var awakening = new Proto.AwakenProto();
            awakening.Level.Add(new int[9]);
            server.Send(RpgStart.Account, 73, 0, awakening);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<AwakenData>.Ins.Stage == 0));
            Assert.True(sent);
        }

        /// <summary>
        /// The guild channel's history that the server sends (15/1: channel 4, one message from another
        /// hero, no red bag) is kept in the guild channel's list, not the world's.
        /// </summary>
        [Fact]
        public void TheServersGuildHistoryIsKeptInTheGuildChannel()
        {
            RpgServer server = MainViewEntryTests.Started();
            var sender = new Proto.ChatHeroProfileProto { TargetID = new Proto.HeroIDProto { PlatformID = 1, ServerID = 1, HeroID = 78 }, TargetName = Google.Protobuf.ByteString.CopyFromUtf8("帮友"), Level = 5 };
            server.Send(RpgStart.Account, 15, 1, (int)ChatEnums.ChatChannelType.bangpai, 1, "帮会集合", sender, false);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<ChatData>.Ins.GetChannelList(ChatEnums.ChatChannelType.bangpai).Any(c => c.content == "帮会集合")));
            Assert.DoesNotContain(ManagedSingleton<ChatData>.Ins.GetChannelList(ChatEnums.ChatChannelType.shijie), c => c.content == "帮会集合");
        }
    }
}
