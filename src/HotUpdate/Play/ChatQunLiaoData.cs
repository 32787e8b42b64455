using System.Collections.Generic;
using Proto;

namespace HotUpdate.Play
{
    /// <summary>
    /// Group chat: the groups the player is in (name, member count, last line), their members
    /// with online state, the lines kept per group, the unread count per group and the group
    /// that is open.
    /// </summary>
    public class ChatQunLiaoData
    {
        /// <summary> 当前打开的群 </summary>
        public ChatGroupID curQLGroup;
        /// <summary> 所在的群 </summary>
        public Dictionary<ChatGroupID, ChatGroupSimpleInfo> qlGroupDic = new Dictionary<ChatGroupID, ChatGroupSimpleInfo>();
        /// <summary> 各群的未读条数 </summary>
        public Dictionary<ChatGroupID, int> qlNewMsg = new Dictionary<ChatGroupID, int>();
        /// <summary> 各群的聊天记录 </summary>
        public Dictionary<ChatGroupID, List<ChatItemData>> qunliao = new Dictionary<ChatGroupID, List<ChatItemData>>();

        private readonly Dictionary<ChatGroupID, List<ChatHeroProfileProto>> members = new Dictionary<ChatGroupID, List<ChatHeroProfileProto>>();
        /// <summary> 离线的成员 </summary>
        private readonly HashSet<HeroId> offline = new HashSet<HeroId>();

        public void OnLoad(ChatData owner)
        {
            Dispose();
        }

        public void Dispose()
        {
            curQLGroup = null;
            qlGroupDic.Clear();
            qlNewMsg.Clear();
            qunliao.Clear();
            members.Clear();
            offline.Clear();
        }

        public void AddGroupSimple(ChatGroupID cid, string name, int count)
        {
            if (!qlGroupDic.TryGetValue(cid, out var info))
            {
                info = new ChatGroupSimpleInfo { id = cid };
                qlGroupDic.Add(cid, info);
            }
            info.name = name;
            info.count = count;
        }

        /// <summary>
        /// Sets the group's last line; an empty name or content keeps the one stored.
        /// </summary>
        public void ChangeGroupSimple(ChatGroupID cid, string lastTalkName, string lastContent, int lastTime)
        {
            if (!qlGroupDic.TryGetValue(cid, out var info))
            {
                return;
            }
            if (!string.IsNullOrEmpty(lastTalkName))
            {
                info.lastTalkName = lastTalkName;
            }
            if (!string.IsNullOrEmpty(lastContent))
            {
                info.lastContent = lastContent;
            }
            info.lastTime = lastTime;
        }

        public void AddGroupMembers(ChatGroupID cid, ChatGroupProto cg)
        {
            members[cid] = new List<ChatHeroProfileProto>(cg.Member);
        }

        public void RemoveQunLiaoGroup(ChatGroupID cid)
        {
            qlGroupDic.Remove(cid);
            qunliao.Remove(cid);
            members.Remove(cid);
            if (cid.Equals(curQLGroup))
            {
                curQLGroup = null;
            }
        }

        /// <summary>
        /// Keeps a line of the group. A line that is not a tip, in a group that is not open,
        /// counts as unread; it also becomes the group's last line.
        /// </summary>
        public void AddQunChat(ChatGroupID cid, ChatItemData cd, bool isTip)
        {
            if (!qunliao.TryGetValue(cid, out var lines))
            {
                lines = new List<ChatItemData>();
                qunliao.Add(cid, lines);
            }
            lines.Add(cd);
            if (lines.Count > ChatDef.GetMaxListSize(ChatEnums.ChatChannelType.qunliao))
            {
                lines.RemoveAt(0);
            }
            if (!isTip)
            {
                ChangeGroupSimple(cid, cd.playerName, cd.content, (int)cd.talkTime);
                if (!cid.Equals(curQLGroup))
                {
                    AddQLGroupMsg(cid);
                }
            }
        }

        public void AddQLGroupMsg(ChatGroupID cid)
        {
            qlNewMsg.TryGetValue(cid, out int num);
            qlNewMsg[cid] = num + 1;
        }

        public void ClearQLGroupMsg(ChatGroupID cid)
        {
            if (cid != null)
            {
                qlNewMsg.Remove(cid);
            }
        }

        public int GetQLGroupMsgNum(ChatGroupID cid)
        {
            qlNewMsg.TryGetValue(cid, out int num);
            return num;
        }

        /// <summary> 记录成员的在线状态 </summary>
        public void SetMemberLineState(HeroId heroId, bool isOffline)
        {
            if (isOffline)
            {
                offline.Add(heroId);
            }
            else
            {
                offline.Remove(heroId);
            }
        }
    }
}
