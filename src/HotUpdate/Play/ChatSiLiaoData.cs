/*
 * Keeps private-chat state. AddSiLiao is the entry point. It puts a partner's row at the front of
 * siliaoGroup and copies the partner's profile onto it. It then either appends a line to that
 * partner's capped history in siliao, or makes the row current and opens the chat window. Unread
 * counts live on each row, and the methods that change them then set SLChannelHasNew and raise
 * SiLiao_Info for listeners. OnLoad and Dispose reset all of it, so nothing carries over from a
 * previous load.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// Private chat: the lines kept per partner, the list of conversations (one row per partner
    /// with the partner's profile, the last line and the unread count), and the conversation
    /// that is open.
    /// </summary>
    public class ChatSiLiaoData
    {
        /// <summary> 每个对象的私聊记录 </summary>
        public Dictionary<HeroId, List<ChatItemData>> siliao = new Dictionary<HeroId, List<ChatItemData>>();
        /// <summary> 私聊列表, 每个对象一行 (最近的在前) </summary>
        public List<ChatItemData> siliaoGroup = new List<ChatItemData>();
        /// <summary> 当前正在私聊的对象 (私聊列表中的一行) </summary>
        public ChatItemData curChatPop;
        /// <summary> 聊天界面从主界面打开 </summary>
        public bool isMain;

        /// <summary> 私聊有未读消息 </summary>
        public bool SLChannelHasNew { get; private set; }

        public void OnLoad(ChatData owner)
        {
            // Loading reuses Dispose, so every collection and flag starts empty; owner is not
            // read.
            Dispose();
        }

        public void Dispose()
        {
            siliao.Clear();
            siliaoGroup.Clear();
            curChatPop = null;
            isMain = false;
            // Set directly rather than through SetChannelHasNew, so no SiLiao_Info event is raised
            // here.
            SLChannelHasNew = false;
        }

        /// <summary>
        /// Stores a private line for the partner heroId and moves the partner's row to the top.
        /// With openChat the data is only the partner's profile: no line is stored, and the chat
        /// window opens on this conversation.
        /// </summary>
        public void AddSiLiao(HeroId heroId, ChatItemData cd, bool openChat = true, bool isNew = false)
        {
            // A null partner is ignored; cd is dereferenced below, so it must be non-null.
            if (heroId == null)
            {
                return;
            }

            // An existing row is moved rather than duplicated, so there is one row per partner,
            // newest first; e.g. rows [A, B, C] and a line for C give [C, A, B].
            ChatItemData group = GetGroup(heroId);
            if (group == null)
            {
                group = new ChatItemData();
                group.heroid = heroId;
                siliaoGroup.Insert(0, group);
            }
            else
            {
                siliaoGroup.Remove(group);
                siliaoGroup.Insert(0, group);
            }
            group.channel = ChatEnums.ChatChannelType.siliao;
            group.itemType = ChatEnums.ChatViewType.siliaoGroup;

            // The row shows the partner: a line of the player's own carries the partner in
            // slTarget.
            ChatItemData profile = cd.heroid != null && heroId.IsSame(cd.heroid) ? cd : cd.slTarget;
            if (profile != null)
            {
                CopyProfile(profile, group);
            }
            // When opening a chat and the copy above left the row without a name, cd itself is
            // taken as the profile.
            if (openChat && string.IsNullOrEmpty(group.playerName))
            {
                CopyProfile(cd, group);
            }

            if (!openChat)
            {
                if (!siliao.TryGetValue(heroId, out var lines))
                {
                    lines = new List<ChatItemData>();
                    siliao.Add(heroId, lines);
                }
                if (cd.channel != ChatEnums.ChatChannelType.siliao)
                {
                    cd.channel = ChatEnums.ChatChannelType.siliao;
                }
                lines.Add(cd);
                // One line is dropped per add: with a cap of 50, adding the 51st line removes the
                // oldest at index 0.
                if (lines.Count > ChatDef.GetMaxListSize(ChatEnums.ChatChannelType.siliao))
                {
                    lines.RemoveAt(0);
                }

                group.content = cd.content;
                group.talkTime = cd.talkTime;
                // The player's own lines never count as unread, and neither does a line with no
                // heroid.
                bool fromOther = cd.heroid != null && !cd.heroid.IsSame(GlobalModule.SelfData.HeroId);
                // The line counts as already read only when this row is the open conversation and
                // the chat window is shown on the private channel.
                bool reading = curChatPop == group && Singleton<WindowManager>.Ins.IsShowed<ChatWindow>()
                    && ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siliao;
                // E.g. a row with 2 unread gets a new line from the partner while the window is
                // closed, giving 3.
                if (isNew && fromOther && !reading)
                {
                    group.setSiLiaoGroupNum(group.getSiLiaoGroupNum() + 1);
                }
                SLChannelNewStateCheck();
                return;
            }

            // Opening order: make the row current, zero its unread, recount the red dot, and
            // select the private channel before the window is opened.
            SetSiliaoID(group);
            SLGroupNewStateClear(group);
            SLChannelNewStateCheck();
            ManagedSingleton<ChatData>.Ins.selChannelType = ChatEnums.ChatChannelType.siliao;
            Singleton<WindowManager>.Ins.Open<ChatWindow>(UIRootType.MainTopUI);
        }

        /// <summary> 打开与此行的对象的私聊 </summary>
        public void SetSiliaoID(ChatItemData group)
        {
            curChatPop = group;
        }

        /// <summary> 此行的未读清零 </summary>
        public void SLGroupNewStateClear(ChatItemData group)
        {
            if (group == null || group.getSiLiaoGroupNum() == 0)
            {
                return;
            }
            group.setSiLiaoGroupNum(0);
            SLChannelNewStateCheck();
        }

        /// <summary> 按各行的未读重算私聊频道的红点 </summary>
        public void SLChannelNewStateCheck()
        {
            // Stops at the first row with unread; an empty list gives false.
            bool hasNew = false;
            for (int i = 0; i < siliaoGroup.Count; i++)
            {
                if (siliaoGroup[i].siLiaoGroupHasNew())
                {
                    hasNew = true;
                    break;
                }
            }
            SetChannelHasNew(hasNew);
        }

        public void SLChannelNewStateClear()
        {
            for (int i = 0; i < siliaoGroup.Count; i++)
            {
                siliaoGroup[i].setSiLiaoGroupNum(0);
            }
            // A single event is raised for the whole clear instead of one per row.
            SetChannelHasNew(false);
        }

        private void SetChannelHasNew(bool hasNew)
        {
            SLChannelHasNew = hasNew;
            // Raised on every call, even when the value did not change.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.SiLiao_Info);
        }

        private ChatItemData GetGroup(HeroId heroId)
        {
            for (int i = 0; i < siliaoGroup.Count; i++)
            {
                // Rows are matched with IsSame rather than ==, and the first match is returned.
                if (heroId.IsSame(siliaoGroup[i].heroid))
                {
                    return siliaoGroup[i];
                }
            }
            return null;
        }

        private static void CopyProfile(ChatItemData from, ChatItemData to)
        {
            // Only display fields are copied; the row's heroid, content, talkTime and unread count
            // are left as they are.
            to.playerName = from.playerName;
            to.playerRace = from.playerRace;
            to.heroLevel = from.heroLevel;
            to.guildName = from.guildName;
            to.vipLevel = from.vipLevel;
            to.frameID = from.frameID;
            to.bubbleId = from.bubbleId;
            to.headID = from.headID;
            to.mainDungeonLayer = from.mainDungeonLayer;
            to.mainDungeonWave = from.mainDungeonWave;
            to.awaken = from.awaken;
            to.wearTitle = from.wearTitle;
        }
    }
}
