using HotUpdate.Event;

namespace HotUpdate
{
    /// <summary>
    /// 登录事件
    /// </summary>
    public static class LoginEvent
    {
        /// <summary>
        /// 登录成功
        /// </summary>
        public static readonly EventCode Succeed = new EventCode("Login", "Succeed");

        /// <summary>
        /// 登录失败（连接服务器失败）
        /// </summary>
        public static readonly EventCode Failed = new EventCode("Login", "Failed");

        /// <summary>
        /// 选择了服务器
        /// </summary>
        public static readonly EventCode SelectServer = new EventCode("Login", "SelectServer");
    }
}
