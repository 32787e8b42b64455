using System.Collections.Generic;
using Proto;

namespace HotUpdate.Play
{
    /// <summary>
    /// One chat line as the chat lists keep it: the channel and how it is drawn, the text, and
    /// the sender's profile as it was when the line was received. A row of the private-chat list
    /// (siliaoGroup) is also a ChatItemData: it holds the partner's profile, the last line and the
    /// count of unread lines (slGroupNum).
    /// </summary>
    public class ChatItemData
    {
        public ChatEnums.ChatChannelType channel;
        public ChatEnums.ChatViewType itemType;

        /// <summary> 显示的内容 (表情、物品链接已转换) </summary>
        public string content;
        /// <summary> 发送时的原文 </summary>
        public string oldContent;
        /// <summary> 在深色底上显示的内容 (主界面走马灯) </summary>
        public string blackContent;
        /// <summary> 语音文件名, 不是语音为 null </summary>
        public string audioPath;
        /// <summary> 附带的物品 </summary>
        public List<ItemProto> equipAttach = new List<ItemProto>();
        /// <summary> 系统提示附带的数据 </summary>
        public object userCustom;
        /// <summary> 服务器时间, 秒 </summary>
        public long talkTime;

        public HeroId heroid;
        public string playerName;
        public int playerRace;
        public int heroLevel;
        public string guildName;
        public int vipLevel;
        public int frameID;
        public int bubbleId;
        public int headID;
        public int mainDungeonLayer;
        public int mainDungeonWave;
        /// <summary> 觉醒阶段, -1 为未觉醒 </summary>
        public int awaken = -1;
        public int wearTitle;

        /// <summary> 私聊: 对方 </summary>
        public HeroId slTargetId;
        public string targetHeroName;
        /// <summary> 私聊: 对方的资料 </summary>
        public ChatItemData slTarget;
        /// <summary> 群聊: 所在的群 </summary>
        public ChatGroupID groupId;

        /// <summary> 私聊列表: 未读条数 </summary>
        public int slGroupNum;

        public void setSiLiaoGroupNum(int num)
        {
            slGroupNum = num;
        }

        public int getSiLiaoGroupNum()
        {
            return slGroupNum;
        }

        public bool siLiaoGroupHasNew()
        {
            return slGroupNum > 0;
        }
    }
}
