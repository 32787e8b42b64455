namespace HotUpdate.UI
{
    /// <summary>
    /// 窗口：放在 UI 根节点下按打开顺序叠放的界面
    /// </summary>
    public class BaseWindow : BaseView
    {
        public override bool IsWindow
        {
            get { return true; }
        }

        /// <summary>
        /// 可以被快捷键（返回键）关闭
        /// </summary>
        public bool ShortcutCloseEnabled { get; set; } = true;
    }
}
