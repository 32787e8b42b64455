using System.Collections.Generic;
using System.Text;

namespace HotUpdate.Play
{
    /// <summary>
    /// The chat settings a player keeps on the device (which channels show on the main screen,
    /// which play voice on their own), the player's own recent lines (input history), the newest
    /// profile seen for each speaker, and the time of the last send per channel.
    /// </summary>
    public class ChatSaveData
    {
        private const string KeyMainShow = "chat_main_show";
        private const string KeyAutoPlay = "chat_auto_play";
        /// <summary> 输入历史保留的条数 </summary>
        private const int SelfListMax = 10;

        /// <summary> 频道消息是否显示在主界面 </summary>
        public Dictionary<ChatEnums.ChatChannelType, bool> isShowInMainNew = new Dictionary<ChatEnums.ChatChannelType, bool>();
        /// <summary> 频道语音是否自动播放 </summary>
        public Dictionary<ChatEnums.ChatChannelType, bool> isAutoPlayNew = new Dictionary<ChatEnums.ChatChannelType, bool>();
        /// <summary> 自己发送过的内容, 最新的在前 </summary>
        public List<ChatItemData> selfList = new List<ChatItemData>();

        private readonly Dictionary<HeroId, ChatItemData> heroNewInfo = new Dictionary<HeroId, ChatItemData>();
        private readonly Dictionary<ChatEnums.ChatChannelType, int> sendTimes = new Dictionary<ChatEnums.ChatChannelType, int>();

        public void OnLoad(ChatData owner)
        {
            isShowInMainNew.Clear();
            isShowInMainNew[ChatEnums.ChatChannelType.xitong] = true;
            isShowInMainNew[ChatEnums.ChatChannelType.shijie] = true;
            isShowInMainNew[ChatEnums.ChatChannelType.bangpai] = true;
            isShowInMainNew[ChatEnums.ChatChannelType.duiwu] = true;
            isShowInMainNew[ChatEnums.ChatChannelType.zhaomu] = true;
            Load(KeyMainShow, isShowInMainNew);

            isAutoPlayNew.Clear();
            isAutoPlayNew[ChatEnums.ChatChannelType.shijie] = false;
            isAutoPlayNew[ChatEnums.ChatChannelType.bangpai] = false;
            isAutoPlayNew[ChatEnums.ChatChannelType.duiwu] = false;
            Load(KeyAutoPlay, isAutoPlayNew);
        }

        public void Dispose()
        {
            isShowInMainNew.Clear();
            isAutoPlayNew.Clear();
            selfList.Clear();
            heroNewInfo.Clear();
            sendTimes.Clear();
        }

        /// <summary>
        /// Called for every line stored: keeps the speaker's newest profile, and the player's own
        /// text lines as input history.
        /// </summary>
        public void CheckSaveChatProto(ChatItemData cd)
        {
            if (cd.heroid != null && !string.IsNullOrEmpty(cd.playerName))
            {
                heroNewInfo[cd.heroid] = cd;
            }
            if (cd.itemType == ChatEnums.ChatViewType.self && cd.audioPath == null && !string.IsNullOrEmpty(cd.oldContent ?? cd.content))
            {
                selfList.RemoveAll(item => (item.oldContent ?? item.content) == (cd.oldContent ?? cd.content));
                selfList.Insert(0, cd);
                if (selfList.Count > SelfListMax)
                {
                    selfList.RemoveAt(selfList.Count - 1);
                }
            }
        }

        /// <summary>
        /// The newest line seen from the hero, which carries the hero's profile; null if none.
        /// </summary>
        public ChatItemData GetHeroNewInfo(HeroId heroId)
        {
            heroNewInfo.TryGetValue(heroId, out var info);
            return info;
        }

        /// <summary> 频道清空时, 其中的行也从输入历史中删除 </summary>
        public void ClearChannelData(List<ChatItemData> lines)
        {
            selfList.RemoveAll(lines.Contains);
        }

        /// <summary> 上次在频道发言的时间 (秒), 没有发过为 0 </summary>
        public int GetSendInterval(ChatEnums.ChatChannelType channel)
        {
            sendTimes.TryGetValue(channel, out int time);
            return time;
        }

        public void SaveSendInterval(ChatEnums.ChatChannelType channel)
        {
            sendTimes[channel] = TimeUtil.GetNow();
        }

        public void SaveMainShow()
        {
            Save(KeyMainShow, isShowInMainNew);
        }

        public void SaveSet()
        {
            Save(KeyAutoPlay, isAutoPlayNew);
        }

        /// <summary>
        /// Stored as "channel=0|1" pairs joined by ','; channels missing from the text keep their
        /// defaults.
        /// </summary>
        private static void Load(string key, Dictionary<ChatEnums.ChatChannelType, bool> map)
        {
            string text = AttrSaveMGR.GetString(key, string.Empty);
            foreach (string pair in text.Split(','))
            {
                string[] kv = pair.Split('=');
                if (kv.Length == 2 && int.TryParse(kv[0], out int channel))
                {
                    map[(ChatEnums.ChatChannelType)channel] = kv[1] == "1";
                }
            }
        }

        private static void Save(string key, Dictionary<ChatEnums.ChatChannelType, bool> map)
        {
            var text = new StringBuilder();
            foreach (var item in map)
            {
                if (text.Length > 0)
                {
                    text.Append(',');
                }
                text.Append((int)item.Key).Append('=').Append(item.Value ? '1' : '0');
            }
            AttrSaveMGR.SetString(key, text.ToString());
        }
    }
}
