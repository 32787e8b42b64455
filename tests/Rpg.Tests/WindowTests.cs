using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.UI;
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
    

        /// <summary>A view that plays its own open/close animation and then finishes with base.OnOpenAnim(DoOpen), as BossComingWindow does.</summary>
        public class AnimatedView : UIView
        {
            public int opens, closes;
            public AnimatedView() { LoadViewPrefab("PopWindows/AnimatedView.prefab"); }
            protected override void DoOpen() { opens++; }
            protected override void DoClose() { closes++; }
            protected override void OnOpenAnim(System.Action onAnimEnd) { Timer.Once(0.1f, () => base.OnOpenAnim(DoOpen)); }
            protected override void OnCloseAnim(System.Action onAnimEnd) { Timer.Once(0.1f, () => base.OnCloseAnim(DoClose)); }
        }

        /// <summary>
        /// The view lifecycle: DoOpen runs once after the open animation and DoClose once after the close
        /// animation, for a view that finishes its own animation with base.OnOpenAnim(DoOpen).
        /// </summary>
        [Fact]
        public void DoOpenAndDoCloseRunOnceAfterTheAnimations()
        {
            RpgStart.Ensure();
            var views = Singleton<ViewManager>.Ins;
            AnimatedView view = views.Open<AnimatedView>(UIRootType.PopUI);
            Assert.True(RpgStart.RunUntil(() => view.State == ViewState.Showed));
            Assert.Equal(1, view.opens);
            views.Close(view);
            Assert.Equal(0, view.closes);
            Assert.True(RpgStart.RunUntil(() => view.State == ViewState.Hidden));
            Assert.Equal((1, 1), (view.opens, view.closes));
        }
    }
}
