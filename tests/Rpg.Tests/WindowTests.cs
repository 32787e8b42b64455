using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine;
using Xunit;

namespace Rpg.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Windows as the program opens them (WindowManager.Open: the prefab loaded, then shown on the
        /// canvas of its root): the notice window opens on the UI canvas; the shortcut close closes the
        /// window on top of the stack; reopening a window that is below another brings it to the top; the
        /// notice window, being disposable, is destroyed when closed.
        /// </summary>
        [Fact]
        public void ShortcutCloseTakesTheTopWindowOfTheStack()
        {
            RpgStart.Ensure();
            var windows = Singleton<WindowManager>.Ins;
            var ui = Singleton<UIController>.Ins;
            var notice = new ContentShowWindowData { title = "公告", content = "开服活动" };
            windows.Open<ContentShowWindow>(UIRootType.UI, notice);
            Assert.True(RpgStart.RunUntil(() => windows.Get<ContentShowWindow>()?.State == ViewState.Showed));
            ContentShowWindow shown = windows.Get<ContentShowWindow>();
            Assert.Same(Container.GetCanvas(UIRootType.UI), shown.Transform.parent);

            var confirm = new PopConfirmWindow.Data { popType = PopType.Double, title = "提示", des = "确认退出游戏" };
            windows.Open<PopConfirmWindow>(UIRootType.Top, confirm);
            Assert.True(RpgStart.RunUntil(() => windows.Get<PopConfirmWindow>()?.State == ViewState.Showed));
            Assert.Same(Container.GetCanvas(UIRootType.Top), windows.Get<PopConfirmWindow>().Transform.parent);

            // The notice is reopened while the confirm window is above it: it becomes the top one.
            windows.Open<ContentShowWindow>(UIRootType.UI, notice);
            ui.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => shown.State == ViewState.Desotryed));
            Assert.Null(windows.Get<ContentShowWindow>());
            Assert.True(windows.IsShowed<PopConfirmWindow>());

            ui.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => windows.Get<PopConfirmWindow>().State == ViewState.Hidden));
            Assert.False(windows.Get<PopConfirmWindow>().View.activeSelf);
        }

        /// <summary>
        /// A window with a pop area (the confirm window) closed by the shortcut close and opened again before its
        /// close animation has ended stays shown, its pop area at full size.
        /// </summary>
        [Fact]
        public void APopWindowReopenedWhileClosingStaysShown()
        {
            RpgStart.Ensure();
            var windows = Singleton<WindowManager>.Ins;
            var confirm = new PopConfirmWindow.Data { popType = PopType.Double, title = "提示", des = "确认退出游戏" };
            windows.Open<PopConfirmWindow>(UIRootType.Top, confirm);
            Assert.True(RpgStart.RunUntil(() => windows.Get<PopConfirmWindow>()?.State == ViewState.Showed));
            PopConfirmWindow window = windows.Get<PopConfirmWindow>();
            Singleton<UIController>.Ins.CloseWindow(true);
            windows.Open<PopConfirmWindow>(UIRootType.Top, confirm);
            RpgStart.RunUntil(() => false, 60);
            Assert.Equal(ViewState.Showed, window.State);
            Assert.Equal(Vector3.one, window.Transform.Find("ContentPanel").localScale);
            Singleton<UIController>.Ins.CloseWindow(true);
            Assert.True(RpgStart.RunUntil(() => window.State == ViewState.Hidden));
        }
    

        /// <summary>
        /// The view lifecycle through the main stage's clear banner (PopMainDungeonView), opened as the
        /// dungeon module opens it (ViewManager.Open on the pop-up root with the stage task's id): it is
        /// shown only once its own tween has played and ended in base.OnOpenAnim(DoOpen) (dropped in,
        /// widened to 400); DoOpen's timer closes it 1.5 s later, through its close tween, back to 60.
        /// </summary>
        [Fact]
        public void AViewIsShownAfterItsOpenAnimationAndItsDoOpenRuns()
        {
            RpgStart.Ensure();
            var view = Singleton<ViewManager>.Ins.Open<PopMainDungeonView>(UIRootType.PopUI, 1);
            Assert.True(RpgStart.RunUntil(() => view.State == ViewState.Showed));
            RectTransform bg = view.Transform.Find("bg_img").GetComponent<RectTransform>();
            Assert.Equal((new Vector2(0, -100), new Vector2(400, 60)), (bg.anchoredPosition, bg.sizeDelta));
            Assert.True(RpgStart.RunUntil(() => view.State == ViewState.Hidden));
            Assert.Equal((new Vector2(0, 40), new Vector2(60, 60)), (bg.anchoredPosition, bg.sizeDelta));
            Assert.False(view.View.activeSelf);
        }
    }
}
