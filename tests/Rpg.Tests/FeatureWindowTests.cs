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
    /// <summary>The feature windows, opened after the login from the main view's own buttons.</summary>
    public class FeatureWindowTests
    {
        private static void Click(BaseView view, string path)
        {
            view.Transform.Find(path).GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>The mail window, from the main menu's mailbox button.</summary>
        private static MailWindow OpenMailWindow()
        {
            var menu = Singleton<ViewManager>.Ins.Get<MainMenu>();
            Click(menu, "MenuBtn");
            Click(menu, "Container/Mailbox_Btn");
            var windows = Singleton<WindowManager>.Ins;
            Assert.True(RpgStart.RunUntil(() => windows.Get<MailWindow>()?.State == ViewState.Showed));
            return windows.Get<MailWindow>();
        }

        /// <summary>The child at the path that the window itself made (Find on a placeholder would grow it).</summary>
        private static Transform Made(Transform root, string path)
        {
            foreach (string name in path.Split('/'))
            {
                Transform next = null;
                for (int i = 0; root != null && i < root.childCount && next == null; i++)
                {
                    next = root.GetChild(i).name == name ? root.GetChild(i) : null;
                }
                root = next;
            }
            return root;
        }

        /// <summary>
        /// The bag: the main view's player icon opens the role window, whose head button opens the bag;
        /// the bag asks the server to sort it, and the server's bag (an item of each kind) fills its two
        /// grids, consumables first; an item's button opens its tip, whose use button sends the use.
        /// </summary>
        [Fact]
        public void TheBagShowsTheServersItemsAndAnItemsButtonSendsItsUse()
        {
            RpgServer server = RpgStart.LoggedIn();
            var windows = Singleton<WindowManager>.Ins;
            Click(Singleton<ViewManager>.Ins.Get<MainView>(), "TopContainer/Player_Group/PlayerIcon");
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<RoleBaseView>()?.Inited == true));
            int seen = server.Received.Count;
            Click(Singleton<ViewManager>.Ins.Get<RoleBaseView>(), "TopContain/HeadIcon_Grp");
            Assert.True(RpgStart.RunUntil(() => windows.Get<BagMainWindow>()?.State == ViewState.Showed));
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(seen).Any(r => r.ModId == 5 && r.MessageId == 1)));

            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 3 });
            bag.Idx.Add(1);
            bag.Item.Add(new ItemProto { Id = 1002, Count = 2 });
            server.Send(RpgStart.Account, 5, 3, (int)BagType.bag, true, bag, 100, 1, true);
            BagMainWindow window = windows.Get<BagMainWindow>();
            Assert.True(RpgStart.RunUntil(() => Made(window.Transform, "PopArea/mask/content/Cell2/Content/BagPropItem1") != null));
            Transform consumable = Made(window.Transform, "PopArea/mask/content/Cell1/Content/BagPropItem1/All");
            Assert.Equal("2", consumable.Find("PrizeNum").GetComponent<Text>().text);
            Assert.Equal("3", Made(window.Transform, "PopArea/mask/content/Cell2/Content/BagPropItem1/All/PrizeNum").GetComponent<Text>().text);

            consumable.Find("PrizeIcon").GetComponent<Button>().onClick.Invoke();
            Assert.True(RpgStart.RunUntil(() => windows.Get<BagPropTipPop>()?.State == ViewState.Showed));
            Click(windows.Get<BagPropTipPop>(), "BagEquipInfoGroup/Progress/Ways_Btn2");
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(seen).Any(r => r.ModId == 5 && r.MessageId == 6)));
            Click(window, "PopArea/close");
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
            Click(windows.Get<RoleBaseMainWindow>(), "MainContain/BotArea/BotGrp/Close_Btn");
            Assert.True(RpgStart.RunUntil(() => windows.Get<RoleBaseMainWindow>().State == ViewState.Hidden));
        }
    

        /// <summary>
        /// Mail: the server's mail message (two mails with prizes, the first holding 5 of item 1001); the main
        /// menu's button, then its mailbox button, opens the mail window listing them as cells, the first
        /// with its prize; its get-all button asks for both prizes, and the server's claim shows them claimed.
        /// </summary>
        [Fact]
        public void TheMailWindowListsTheServersMailsAndGetAllAsksForTheirPrizes()
        {
            RpgServer server = RpgStart.LoggedIn();
            var mails = new MailsProto();
            var prize = new PrizeProto();
            prize.Item.Add(new ItemProto { Id = 1001, Count = 5 });
            mails.Mail.Add(new MailProto { Id = 1, Type = 1, Prize = prize });
            mails.Mail.Add(new MailProto { Id = 2, Type = 1, Prize = new PrizeProto() });
            server.Send(RpgStart.Account, 14, 2, mails, 1, true);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<MailData>.Ins.IsOpenOneKey()));
            MailWindow window = OpenMailWindow();
            // The list draws a cell a mail, with its title (mail 1's row), its empty background hidden and the get-all bar shown.
            var cells = window.Transform.Find("MainArea/MailBoxContainer/MailBox_Grp").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate();
            Assert.Equal(new[] { 1, 2 }, cells.Select(c => ((HotUpdate.Play.MailInfo)c.Data).id));
            Assert.All(cells, c => Assert.Equal("系统邮件", c.Transform.Find("mailtilte_tex").GetComponent<Text>().text));
            var prizes = cells[0].Transform.Find("mails_img/mailPrize_Grp").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate();
            Assert.Equal("5", Assert.Single(prizes).Transform.Find("prizeNum_tex").GetComponent<Text>().text);
            Assert.False(window.Transform.Find("MainArea/MailBoxContainer/MailBackGround_Iam").gameObject.activeSelf);
            Assert.True(window.Transform.Find("BotContainer/PopView/Viewport/Content/GetAllBtn").gameObject.activeSelf);
            int asked = server.Received.Count;
            Click(window, "BotContainer/PopView/Viewport/Content/GetAllBtn");
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 14 && r.MessageId == 3 && r.Body.Length >= 2)));
            // The server's claim of both (14/5): each mail cell shows its claimed badge, the prize its received mask.
            server.Send(RpgStart.Account, 14, 5, 1, 2);
            Assert.True(RpgStart.RunUntil(() => cells.All(c => c.Transform.Find("mails_img/PullChen_Img").gameObject.activeSelf)));
            prizes = cells[0].Transform.Find("mails_img/mailPrize_Grp").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>().GetAllCellItemDelegate();
            Assert.True(Assert.Single(prizes).Transform.Find("Menban_Img").gameObject.activeSelf);
            Click(window, "BotContainer/Bot_Bg/GoBack_Btn");
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
        }

        /// <summary>
        /// A new mail (14/1) that arrives while the mail window is open on an empty mailbox (the server's
        /// mail message with none, 14/2) is listed at once, and the empty background goes.
        /// </summary>
        [Fact]
        public void ANewMailArrivingWhileTheMailWindowIsOpenIsListed()
        {
            RpgServer server = RpgStart.LoggedIn();
            server.Send(RpgStart.Account, 14, 2, new MailsProto(), 1, true);
            Assert.True(RpgStart.RunUntil(() => !ManagedSingleton<MailData>.Ins.IsOpenOneKey()));
            MailWindow window = OpenMailWindow();
            Transform background = window.Transform.Find("MainArea/MailBoxContainer/MailBackGround_Iam");
            Assert.True(background.gameObject.activeSelf);
            server.Send(RpgStart.Account, 14, 1, new MailProto { Id = 7, Type = 1, Prize = new PrizeProto() });
            var list = window.Transform.Find("MainArea/MailBoxContainer/MailBox_Grp").GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            Assert.True(RpgStart.RunUntil(() => list.GetAllCellItemDelegate().Any(c => ((HotUpdate.Play.MailInfo)c.Data).id == 7)));
            Assert.False(background.gameObject.activeSelf);
            Click(window, "BotContainer/Bot_Bg/GoBack_Btn");
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
            server.Send(RpgStart.Account, 14, 2, new MailsProto(), 1, true);
            Assert.True(RpgStart.RunUntil(() => !ManagedSingleton<MailData>.Ins.IsOpenOneKey()));
        }

        /// <summary>
        /// The role window: the main view's player icon opens it on its role tab, which shows the name
        /// of the hero the server keeps; its rename button opens the rename window, which shows the
        /// rename's cost (one of item 1001) and closes by its close button. With the item in the server's
        /// bag (5/1), a name typed into the window's input and its confirm button send the rename (2/5);
        /// the server's rename (2/21) closes the window and the role tab shows the new name (the server
        /// keeps the old one, so its rename back restores it); the role window's close button closes it.
        /// </summary>
        [Fact]
        public void TheRoleWindowShowsTheHerosNameAndTheRenameCost()
        {
            RpgServer server = RpgStart.LoggedIn();
            Click(Singleton<ViewManager>.Ins.Get<MainView>(), "TopContainer/Player_Group/PlayerIcon");
            var windows = Singleton<WindowManager>.Ins;
            Assert.True(RpgStart.RunUntil(() => Singleton<ViewManager>.Ins.Get<RoleBaseView>()?.State == ViewState.Showed));
            Text name = Singleton<ViewManager>.Ins.Get<RoleBaseView>().Transform.Find("TopContain/ChangeName_Grp/Name_Txt").GetComponent<Text>();
            Assert.Equal(server.HeroOf(RpgStart.Account).Name, name.text);
            Click(Singleton<ViewManager>.Ins.Get<RoleBaseView>(), "TopContain/ChangeName_Grp/ChangeNameBtn");
            Assert.True(RpgStart.RunUntil(() => windows.Get<RoleChangeNameWindow>()?.State == ViewState.Showed));
            Assert.Equal("1", windows.Get<RoleChangeNameWindow>().Transform.Find("MainArea/TopContain/Gold_Grp/GoldNum_Txt").GetComponent<Text>().text);
            Click(windows.Get<RoleChangeNameWindow>(), "MainArea/TopContain/CloseBtn");
            Assert.True(RpgStart.RunUntil(() => windows.Get<RoleChangeNameWindow>().State != ViewState.Showed));

            var bag = new InventoryProto { Size = 100 };
            bag.Idx.Add(0);
            bag.Item.Add(new ItemProto { Id = 1001, Count = 1 });
            server.Send(RpgStart.Account, 5, 1, (int)BagType.bag, bag, 100, 1, true);
            Assert.True(RpgStart.RunUntil(() => ManagedSingleton<BagData>.Ins.GetBagItemCount(1001) == 1));
            Click(Singleton<ViewManager>.Ins.Get<RoleBaseView>(), "TopContain/ChangeName_Grp/ChangeNameBtn");
            Assert.True(RpgStart.RunUntil(() => windows.Get<RoleChangeNameWindow>().State == ViewState.Showed));
            windows.Get<RoleChangeNameWindow>().Transform.Find("MainArea/TopContain/NameBg_Input").GetComponent<InputField>().text = "新名字";
            int asked = server.Received.Count;
            Click(windows.Get<RoleChangeNameWindow>(), "MainArea/TopContain/ChangeNameBtn");
            Assert.True(RpgStart.RunUntil(() => server.Received.Skip(asked).Any(r => r.ModId == 2 && r.MessageId == 5
                && System.Text.Encoding.UTF8.GetString(r.Body).Contains("新名字"))));
            server.Send(RpgStart.Account, 2, 21, "新名字");
            Assert.True(RpgStart.RunUntil(() => windows.Get<RoleChangeNameWindow>().State != ViewState.Showed && name.text == "新名字"));
            server.Send(RpgStart.Account, 2, 21, server.HeroOf(RpgStart.Account).Name);
            Assert.True(RpgStart.RunUntil(() => name.text == server.HeroOf(RpgStart.Account).Name));
            Click(windows.Get<RoleBaseMainWindow>(), "MainContain/BotArea/BotGrp/Close_Btn");
            Assert.True(RpgStart.RunUntil(() => windows.Get<RoleBaseMainWindow>().State == ViewState.Hidden));
        }
    }
}
