using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using StandIns;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>The idle screen (低阶挂机, 53), reached from its entry with every system open.</summary>
    public class LowOnHookTests : ExceptionWatch
    {
        /// <summary>
        /// The main menu's idle button opens the idle screen, whose gains tally lists lowOnHook's five rows (the first
        /// four in its view: kills, exp, gold, silver), each at 0; the server's silver (1/value change: 500 more)
        /// counts 500 in the silver row; the lock slid to its end and let go closes the screen.
        /// </summary>
        [Fact]
        public void TheIdleScreenTalliesItsGains()
        {
            RpgServer server = MainViewEntryTests.AllSystemsOpen(600);
            Transform menu = Singleton<ViewManager>.Ins.Get<MainMenu>().Transform;
            MainViewEntryTests.Press("MenuBtn", menu);
            Assert.True(RpgStart.RunUntil(() => SystemOpener.Ins.GetSystemEnterBySystemId(SystemId.LOWONHOOK).Initialized
                && MainViewEntryTests.Entry("LowOnHook_btn", menu) != null));
            MainViewEntryTests.Press("LowOnHook_btn", menu);
            LowOnHookWindow window = MainViewEntryTests.View<LowOnHookWindow>();
            var list = window.Transform.Find("mask_img/info_group/info_scroll").GetComponent<LoopScrollCellList>();
            // the five rows, the first four in the list's view
            Assert.True(RpgStart.RunUntil(() => list.DataList?.Count == 5 && list.GetAllCellItemDelegate().Count(c => c.Data != null) == 4));
            Transform[] rows = list.GetAllCellItemDelegate().Where(c => c.Data != null).Select(c => c.Transform).ToArray();
            string Text(Transform row, string name) => row.Find(name).GetComponent<Text>().text;
            Assert.Equal(new[] { "击杀怪物", "获得经验", "获得金币", "获得银币" }, rows.Select(r => Text(r, "name_txt")));
            Assert.All(rows, r => Assert.Equal("0", Text(r, "num_txt")));
            long silver = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.Silver).ToLong();
            server.Send(RpgStart.Account, MiscCMD.MOD_ID, MiscCMD.S2C_VALUE_CHANGED, (int)CurrencyType.Silver, silver + 500, 0);
            Assert.True(RpgStart.RunUntil(() => Text(rows[3], "num_txt") == "500"));
            Slider slider = window.Transform.Find("mask_img/lock_slider").GetComponent<Slider>();
            Touchscreen.Press(slider.gameObject, new Vector2(540, 300));
            slider.value = 1;
            RpgStart.RunUntil(() => false, 2);
            Touchscreen.Release();
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden || window.State == ViewState.Desotryed));
            NoExceptions();
        }
    }
}
