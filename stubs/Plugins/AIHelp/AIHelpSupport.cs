// Stand-in for the AIHelp customer-support SDK: it accepts the calls; no support desk is reachable here, so no event ever arrives and no support screen opens.
using System;
using System.Collections.Generic;

namespace AIHelp
{
    public enum EventType
    {
        Initialization,
        MESSAGE_UNREAD_COUNT_UPDATE_NOTIFICATION,
        MESSAGE_READ_RESPONSE,
    }

    public enum PublishCountryOrRegion
    {
        CHINA_MAINLAND,
    }

    public delegate void AsyncEventListener(string jsonEventData, Action<string> acknowledge);

    public static class AIHelpSupport
    {
        private static readonly Dictionary<EventType, AsyncEventListener> s_Listeners = new Dictionary<EventType, AsyncEventListener>();
        private static LoginConfig s_Login;
        private static UserConfig s_User;

        /// <summary>
        /// Ignored here; in the SDK this switches its own log output on or off.
        /// </summary>
        public static void enableLogging(bool enable)
        {
        }

        public static void AdditionalSupportFor(PublishCountryOrRegion region)
        {
        }

        /// <summary>
        /// Domain and appId are ignored here; the AIHelp SDK uses them to connect the app to its
        /// support desk.
        /// </summary>
        public static void Initialize(string domain, string appId)
        {
        }

        public static void RegisterAsyncEventListener(EventType eventType, AsyncEventListener listener)
        {
            s_Listeners[eventType] = listener;
        }

        public static void UnregisterAsyncEventListener(EventType eventType)
        {
            s_Listeners.Remove(eventType);
        }

        public static void FetchUnreadMessageCount()
        {
        }

        public static void Show(string entranceId)
        {
        }

        public static void Login(LoginConfig config)
        {
            s_Login = config;
            s_User = config?.UserConfig;
        }

        public static void ResetUserInfo()
        {
            s_User = null;
        }

        public static void UpdateUserInfo(UserConfig config)
        {
            s_User = config;
        }
    }

    public class UserConfig
    {
        public string UserName { get; private set; }
        public string CustomData { get; private set; }

        public class Builder
        {
            private readonly UserConfig m_Config = new UserConfig();

            public Builder SetUserName(string userName) { m_Config.UserName = userName; return this; }
            public Builder SetCustomData(string customData) { m_Config.CustomData = customData; return this; }
            public UserConfig Build() { return m_Config; }
        }
    }

    public class LoginConfig
    {
        public string UserId { get; private set; }
        public UserConfig UserConfig { get; private set; }

        public class Builder
        {
            private readonly LoginConfig m_Config = new LoginConfig();

            public Builder SetUserId(string userId) { m_Config.UserId = userId; return this; }
            public Builder SetUserConfig(UserConfig userConfig) { m_Config.UserConfig = userConfig; return this; }
            public LoginConfig Build() { return m_Config; }
        }
    }
}
