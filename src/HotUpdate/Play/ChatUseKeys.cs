using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// Fixed chat keys: how each channel is marked (its index in the ticker's sprite list, its
    /// icon, its name key and colour), the order of the channel tabs in the chat window, and the
    /// world channel's "only my own lines" switch.
    /// </summary>
    public static class ChatUseKeys
    {
        public class MainViewChatStrc
        {
            /// <summary> 走马灯频道图标在 SPRef.refSP 中的下标 </summary>
            public int index;
            /// <summary> 主界面图集中的图标名 </summary>
            public string icon;
            /// <summary> 频道名 (多语言键) </summary>
            public string name;
            /// <summary> 频道名颜色 (RRGGBB) </summary>
            public string color;

            public MainViewChatStrc(int index, string icon, string name, string color)
            {
                this.index = index;
                this.icon = icon;
                this.name = name;
                this.color = color;
            }
        }

        public static readonly Dictionary<ChatEnums.ChatChannelType, MainViewChatStrc> ChatTypeImgPath = new Dictionary<ChatEnums.ChatChannelType, MainViewChatStrc>
        {
            { ChatEnums.ChatChannelType.dangqian, new MainViewChatStrc(0, "chat_dangqian", "当前", "ffffff") },
            { ChatEnums.ChatChannelType.shijie, new MainViewChatStrc(1, "chat_shijie", "世界", "7bc0ff") },
            { ChatEnums.ChatChannelType.kuafu, new MainViewChatStrc(2, "chat_kuafu", "跨服", "c58bff") },
            { ChatEnums.ChatChannelType.duiwu, new MainViewChatStrc(3, "chat_duiwu", "队伍", "5fe07a") },
            { ChatEnums.ChatChannelType.bangpai, new MainViewChatStrc(4, "chat_bangpai", "帮派", "ffb44d") },
            { ChatEnums.ChatChannelType.siliao, new MainViewChatStrc(5, "chat_siliao", "私聊", "ff7bd5") },
            { ChatEnums.ChatChannelType.chuanyin, new MainViewChatStrc(6, "chat_chuanyin", "传音", "ffe35a") },
            { ChatEnums.ChatChannelType.qunliao, new MainViewChatStrc(7, "chat_qunliao", "群聊", "5fd8e0") },
            { ChatEnums.ChatChannelType.xitong, new MainViewChatStrc(8, "chat_xitong", "系统", "ff5a5a") },
            { ChatEnums.ChatChannelType.zhaomu, new MainViewChatStrc(9, "chat_zhaomu", "招募", "e0a35f") },
        };

        /// <summary> 聊天界面频道页签的顺序 </summary>
        public static readonly Dictionary<ChatEnums.ChatChannelType, int> windowChatOrder = new Dictionary<ChatEnums.ChatChannelType, int>
        {
            { ChatEnums.ChatChannelType.xitong, 0 },
            { ChatEnums.ChatChannelType.shijie, 1 },
            { ChatEnums.ChatChannelType.kuafu, 2 },
            { ChatEnums.ChatChannelType.dangqian, 3 },
            { ChatEnums.ChatChannelType.bangpai, 4 },
            { ChatEnums.ChatChannelType.duiwu, 5 },
            { ChatEnums.ChatChannelType.zhaomu, 6 },
            { ChatEnums.ChatChannelType.siliao, 7 },
            { ChatEnums.ChatChannelType.siLiaoGroup, 8 },
            { ChatEnums.ChatChannelType.qunliao, 9 },
            { ChatEnums.ChatChannelType.qunLiaoGroup, 10 },
            { ChatEnums.ChatChannelType.chuanyin, 11 },
        };

        /// <summary> 世界频道只显示自己的消息 </summary>
        public static bool isShijieOnlySelf;
    }
}
