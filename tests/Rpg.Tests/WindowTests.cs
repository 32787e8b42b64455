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
    }
}
