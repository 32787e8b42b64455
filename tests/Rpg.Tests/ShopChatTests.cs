using System.Linq;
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
    public class ShopChatTests
    {
        private static Button Entry(string name) => FeatureWindowTests2.Entry(name);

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
            RpgServer server = FeatureWindowTests2.Started();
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
            FeatureWindowTests2.Back(window);
            // the offer's prize, queued while the shop was shown
            FeatureWindowTests2.Back(FeatureWindowTests2.Window<CommonPrizeWindow>());
        }

        /// <summary>
        /// Chat: the main view's chat bar opens the chat window on the world channel; a message typed
        /// and sent goes out as the chat request (15/1); a world message the server sends (15/3, from
        /// another hero) is listed with its sender's name.
        /// </summary>
        [Fact]
        public void TheChatSendsATypedMessageAndShowsOneReceived()
        {
            RpgServer server = FeatureWindowTests2.Started();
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
            FeatureWindowTests2.Back(window);
        }
    }
}
