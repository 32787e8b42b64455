/*
 * Decodes the chat module's server replies from a ByteBuf and turns them into ChatItemData records
 * for private, world, guild, recruit, system and group chat, plus error and status notices. OnInit
 * maps message ids to handlers, and each handler reads fields in the order the server writes them,
 * so a skipped or reordered read shifts every later field. A sender's profile is filled in by
 * CheckChatResp, or by GetSelfChatData for the local hero. ChatViewHandel then stores the item in
 * the ChatData singleton, logs the local hero's own messages to BackstageModule and calls
 * freshChatView, which appends one row to the open ChatWindow or rebuilds its list depending on
 * the selected channel. The public static add and clear helpers let other code push local notices
 * into the same stores and view.
 */
using System;
using System.Collections.Generic;
using Proto;
using HotUpdate.Socket;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// 聊天的回包回调
    /// </summary>
    public class ChatResponser : BaseResponser
    {
        Action<ByteBuf> action;

        int messageId;
        /// <summary>
        /// The module id this responder reports to BaseResponser.
        /// </summary>
        public override int ModId { get { return 15; } }

        /// <summary>
        /// Registers each handler in the inherited handlers table under its message id; the ids are
        /// not added in numeric order, so find a handler by its key, not by its position.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(1, OnChatDataOk);
            handlers.Add(2, OnChatErr);
            handlers.Add(3, OnChatOk);
            handlers.Add(4, OnQLChatErr);
            handlers.Add(9, OnQLChatGroup);
            handlers.Add(11, OnQLChatGroupInfo);
            handlers.Add(10, OnQLChatGroupInfoErr);
            handlers.Add(12, OnCreatGroupErr);
            handlers.Add(13, OnCreatGroupOk);
            handlers.Add(5, OnGroupJoin);
            handlers.Add(6, OnGroupLeave);
            handlers.Add(7, OnGroupJoinOther);
            handlers.Add(8, OnGroupLeaveOther);
            handlers.Add(14, OnGroupAddErr);
            handlers.Add(15, OnGroupAddOk);
            handlers.Add(16, OnGroupDelErr);
            handlers.Add(17, OnGroupDelOk);
            handlers.Add(18, OnGroupLeaveErr);
            handlers.Add(19, OnGroupLeaveOk);
            handlers.Add(20, OnChatMemberLineChange);
            handlers.Add(21, OnChatShutUp);
        }


        private void OnChatErr(ByteBuf buf)
        {
            // Reads the error code: code 6 gets its own muted notice, and any other code gets the
            // generic chat error prefix with the code appended.
            int code = SocketByteUtil.ReadInt32(buf);
            if (code == 6)//被禁言
            {
                TipsUtils.ServerErrorCodeOpenTips("您己被禁言，无法进行正常聊天", code);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("聊天错误:", code);
            }
        }

        /// <summary>
        /// Loads chat history for one channel: a leading int picks the channel, and the rest of the
        /// buffer is read with a layout that depends on it. Private chat arrives as one protobuf
        /// message, while system, world, guild and recruit arrive as a count followed by that many
        /// hand-encoded entries; any other channel value reads only the leading int.
        /// </summary>
        void OnChatDataOk(ByteBuf buf)
        {
            ChatEnums.ChatChannelType channelType = (ChatEnums.ChatChannelType)SocketByteUtil.ReadInt32(buf);
            if(channelType == ChatEnums.ChatChannelType.siliao)
            {
                // Each PrivateChatProto is one conversation: TargetHeroProfile describes the other
                // party, and Msg holds its messages, which may have been sent by either side.
                ChatDataProto chatProto = MessageUtils.DeSerialize<ChatDataProto>(buf);
                for (int j = 0; j < chatProto.PrivateChat.Count; j++)
                {
                    PrivateChatProto privateChat = chatProto.PrivateChat[j];

                    ChatHeroProfileProto tp = privateChat.TargetHeroProfile;
                    string otherName = tp.TargetName.ToStringUtf8();

                    for (int i = 0; i < privateChat.Msg.Count; i++)
                    {
                        HeroId heroId = new HeroId();
                        heroId.DecodeForHeroIDProto(privateChat.Msg[i].Sender);

                        ChatItemData chatitemdata = new ChatItemData();
                        chatitemdata.channel = ChatEnums.ChatChannelType.siliao;
                        chatitemdata.heroid = heroId;
                        chatitemdata.content = privateChat.Msg[i].Content.ToStringUtf8();
                        // castEmoPFormat converts the raw text before it is stored; each path here
                        // that reads content from the buffer applies it right after the read.
                        chatitemdata.content = ChatDef.castEmoPFormat(chatitemdata.content);
                        chatitemdata.talkTime = privateChat.Msg[i].Time;

                        // A message the local hero sent: its sender fields come from local state
                        // instead of the profile, and the profile instead fills slTarget, a
                        // separate item describing the recipient.
                        if (heroId.IsSame(GlobalModule.SelfData.HeroId))
                        {
                            GetSelfChatData(chatitemdata);

                            HeroId targetHeroId = new HeroId();
                            targetHeroId.DecodeForHeroIDProto(tp.TargetID);
                            chatitemdata.slTargetId = targetHeroId;

                            ChatItemData chatItemData = new ChatItemData();
                            // CheckChatResp runs here with isNewMsg false, so the fresh target
                            // item keeps its default talkTime, while chatitemdata keeps the time
                            // read from the message.
                            CheckChatResp(tp, chatItemData);
                            chatitemdata.slTarget = chatItemData;
                            chatitemdata.targetHeroName = otherName;

                            // Stored under the recipient's id, so the conversation is keyed by the
                            // other party, matching the received-message branch below.
                            ChatViewHandel(targetHeroId, chatitemdata, true);
                        }
                        else
                        {
                            // A received message: CheckChatResp replaces heroid with the id
                            // decoded from the profile's TargetID, and because isNewMsg is false
                            // the message's own Time stays as talkTime.
                            CheckChatResp(tp, chatitemdata);
                            // For received private messages the target is the sender itself and
                            // the target name is the local hero's name, so both branches key the
                            // conversation by the other party.
                            chatitemdata.slTargetId = chatitemdata.heroid;
                            chatitemdata.targetHeroName = GlobalModule.SelfData.Name;
                            ChatViewHandel(chatitemdata.heroid, chatitemdata, true);
                        }
                    }
                }
            }

            // These four channels share the count-prefixed entry layout handled below.
            if(channelType == ChatEnums.ChatChannelType.xitong || channelType == ChatEnums.ChatChannelType.shijie || channelType == ChatEnums.ChatChannelType.bangpai || channelType == ChatEnums.ChatChannelType.zhaomu)
            {
                // Number of history entries that follow; zero or a negative count reads no
                // entries.
                int count = SocketByteUtil.ReadInt32(buf);
                for (int j = 0; j < count; j++)
                {
                    ChatItemData chatitemdata = new ChatItemData();
                    chatitemdata.content = SocketByteUtil.ReadString(buf);
                    chatitemdata.content = ChatDef.castEmoPFormat(chatitemdata.content);
                    
                    // Per-entry layout for world, guild and recruit is a content string, a sender
                    // profile, then a red-bag flag that is read after the item is passed to
                    // ChatViewHandel.
                    if(channelType == ChatEnums.ChatChannelType.shijie || channelType == ChatEnums.ChatChannelType.bangpai || channelType == ChatEnums.ChatChannelType.zhaomu)
                    {
                        ChatHeroProfileProto chatHeroProfileProto = MessageUtils.DeSerialize<ChatHeroProfileProto>(buf);

                        // History items are tagged with the channelType that was received, so
                        // each entry is stored and shown with its own channel.
                        chatitemdata.channel = channelType;
                        CheckChatResp(chatHeroProfileProto, chatitemdata);
                        ChatViewHandel(chatitemdata.heroid, chatitemdata);

                        bool bRedBag = SocketByteUtil.ReadBool(buf);
                        if (bRedBag)//RedBag
                        {
                            // Ids are compared through ToLong here rather than IsSame; the self
                            // variant is chosen when the sender's long id equals the local hero's.
                            bool isSelf = chatitemdata.heroid.ToLong() == GlobalModule.SelfData.HeroId.ToLong();
                            chatitemdata.itemType = isSelf ? ChatEnums.ChatViewType.worldRedBagSelf : ChatEnums.ChatViewType.worldRedBag;
                        }
                    }
                    else if(channelType == ChatEnums.ChatChannelType.xitong)
                    {
                        chatitemdata.channel = ChatEnums.ChatChannelType.xitong;
                        // System entries carry a flag. True means a hero profile follows and the
                        // entry becomes a broadcast row; false means an int follows and the text
                        // goes to OnGMBroadcast instead of the channel list.
                        bool isSendHero = SocketByteUtil.ReadBool(buf);
                        if (isSendHero)
                        {
                            ChatHeroProfileProto chatHeroProfileProto = MessageUtils.DeSerialize<ChatHeroProfileProto>(buf);
                            CheckChatResp(chatHeroProfileProto, chatitemdata);
                            ChatViewHandel(chatitemdata.heroid, chatitemdata);

                            if (chatitemdata.heroid.ToLong() == GlobalModule.SelfData.HeroId.ToLong())
                            {
                                chatitemdata.itemType = ChatEnums.ChatViewType.systemBroadSelf;
                            }
                            else
                            {
                                chatitemdata.itemType = ChatEnums.ChatViewType.systemBroad;
                            }
                        }
                        else
                        {
                            int firstLine = SocketByteUtil.ReadInt32(buf);
                            // Only the second flag is derived here, true for firstLine 2 or 3; the
                            // first is passed as false for history, whereas OnChatOk derives it
                            // from 1 or 3.
                            ManagedSingleton<ChatData>.Ins.OnGMBroadcast(chatitemdata.content, false, firstLine == 2 || firstLine == 3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles one newly pushed chat message: a channel int, a content string, then fields that
        /// depend on the channel. Unlike the history path, CheckChatResp gets isNewMsg true here,
        /// so talkTime becomes the current server time in seconds.
        /// </summary>
        void OnChatOk(ByteBuf buf)
        {
            ChatItemData item = new ChatItemData();
            item.channel = (ChatEnums.ChatChannelType)SocketByteUtil.ReadInt32(buf);
            item.content = SocketByteUtil.ReadString(buf);
            item.content = ChatDef.castEmoPFormat(item.content);
            // System messages end in this branch. Either a sender profile follows, rendered as a
            // broadcast row, or an int follows that sets two GM broadcast flags; neither case
            // raises Channel_Bullet.
            if (item.channel == ChatEnums.ChatChannelType.xitong)
            {
                bool isSendHero = SocketByteUtil.ReadBool(buf);
                if (isSendHero)
                {
                    ChatHeroProfileProto chatHeroProfileProto = MessageUtils.DeSerialize<ChatHeroProfileProto>(buf);
                    // isNewMsg true stamps talkTime with the current server time and lets
                    // setSiLiaoGroupNum receive 1 when the sender is another hero.
                    CheckChatResp(chatHeroProfileProto, item, true);
                    if (item.heroid.ToLong() == GlobalModule.SelfData.HeroId.ToLong())
                    {
                        item.itemType = ChatEnums.ChatViewType.systemBroadSelf;
                    }
                    else
                    {
                        item.itemType = ChatEnums.ChatViewType.systemBroad;
                    }

                    ChatViewHandel(item.heroid, item, true);
                }
                else
                {
                    int firstLine = SocketByteUtil.ReadInt32(buf);
                    // firstLine becomes two flags: 1 sets only the first, 2 only the second, 3
                    // sets both, and any other value clears both. The OnGMBroadcast event then
                    // fires after ChatData has been updated.
                    ManagedSingleton<ChatData>.Ins.OnGMBroadcast(item.content, firstLine == 1 || firstLine == 3, firstLine == 2 || firstLine == 3);
                    EventModule.Ins.TriggerEvent(EventId.OnGMBroadcast, null, null);
                }
                return;
            }

            // Every non-system channel carries the sender profile next; CheckChatResp fills the
            // item from it and stamps talkTime from ServerTime.
            ChatHeroProfileProto chatHeroProfileProto2 = MessageUtils.DeSerialize<ChatHeroProfileProto>(buf);
            CheckChatResp(chatHeroProfileProto2, item, true);

            if (item.channel == ChatEnums.ChatChannelType.siliao)
            {
                // When the local hero sent the message, the buffer also holds the recipient's
                // HeroId and then its name. A message from someone else has neither, so these
                // reads must stay inside this branch.
                if (item.heroid.IsSame(GlobalModule.SelfData.HeroId))
                {//自己发送
                    HeroId targetHeroId = new HeroId();
                    targetHeroId.Decode(buf);
                    item.slTargetId = targetHeroId;
                    item.targetHeroName = SocketByteUtil.ReadString(buf);
                    ChatViewHandel(targetHeroId, item, true);
                }
                else
                {//c2s服务器推送
                    item.slTargetId = item.heroid;
                    item.targetHeroName = GlobalModule.SelfData.Name;
                    ChatViewHandel(item.heroid, item, true);
                }
                // Private messages return before the Channel_Bullet event, so that event only
                // fires for the non-private channels below.
                return;
            }
            else if (item.channel == ChatEnums.ChatChannelType.shijie || item.channel == ChatEnums.ChatChannelType.bangpai || item.channel == ChatEnums.ChatChannelType.zhaomu)
            {//发言带有红包,超链
                // World, guild and recruit messages add one bool; other non-system channels have
                // no extra field and go straight to storage.
                bool bRedBag = SocketByteUtil.ReadBool(buf);
                if (bRedBag)
                {
                    bool isSelf = item.heroid.ToLong() == GlobalModule.SelfData.HeroId.ToLong();
                    // With the flag set, content starting with "17" selects the entrust row types
                    // and any other content the red-bag row types, each with a self variant chosen
                    // by comparing long ids.
                    if (item.content.Substring(0, 2) == "17")//委托
                        item.itemType = isSelf ? ChatEnums.ChatViewType.worldEntrustSelf : ChatEnums.ChatViewType.worldEntrust;
                    else//红包
                        item.itemType = isSelf ? ChatEnums.ChatViewType.worldRedBagSelf : ChatEnums.ChatViewType.worldRedBag;
                }
            }
            ChatViewHandel(item.heroid, item, true);
            // Raised after storage with the item as payload, for every channel except system and
            // private.
            EventModule.Ins.TriggerEvent(EventId.Channel_Bullet, null, item);
        }

        /// <summary>
        /// Copies a sender profile into cd. heroid comes from the profile's TargetID, itemType is
        /// self or other by comparison with the local hero, and the display fields are copied
        /// across. History, new-message and private-target paths all share it.
        /// </summary>
        public static void CheckChatResp(ChatHeroProfileProto chatHeroProfileProto, ChatItemData cd, bool isNewMsg = false)
        {
            HeroId newHeroId = new HeroId();
            newHeroId.DecodeForHeroIDProto(chatHeroProfileProto.TargetID);

            bool IsSelf = newHeroId.IsSame(GlobalModule.SelfData.HeroId);
            cd.heroid = newHeroId;
            cd.itemType = IsSelf ? ChatEnums.ChatViewType.self : ChatEnums.ChatViewType.other;
            cd.playerName = chatHeroProfileProto.TargetName.ToStringUtf8();
            cd.playerRace = chatHeroProfileProto.Race;
            cd.heroLevel = chatHeroProfileProto.Level;
            cd.guildName = chatHeroProfileProto.GuildName.ToStringUtf8();
            cd.vipLevel = chatHeroProfileProto.VipLevel;
            cd.frameID = chatHeroProfileProto.FrameID;
            cd.bubbleId = chatHeroProfileProto.BubbleID;
            cd.headID = chatHeroProfileProto.HeadID;
            cd.mainDungeonLayer = chatHeroProfileProto.MainDungeonLayer;
            cd.mainDungeonWave = chatHeroProfileProto.MainDungeonWave;
            cd.awaken = chatHeroProfileProto.TitleID;
            cd.wearTitle = chatHeroProfileProto.WearTitle;

            // For new messages talkTime becomes ServerTime.Ins.Time divided by 1000, so 12,000
            // gives 12; for history the caller's value is kept, so it must be set before this
            // call.
            cd.talkTime = isNewMsg ? ServerTime.Ins.Time / 1000 : cd.talkTime;
            cd.audioPath = null;
            // setSiLiaoGroupNum gets 1 only for a new message from someone else; history and the
            // local hero's own messages get 0.
            cd.setSiLiaoGroupNum(isNewMsg && !IsSelf ? 1 : 0);
        }

        /// <summary>
        /// Central sink for decoded items. Private chat goes to slData keyed by heroId, where
        /// callers pass the other party's id, and is also handed to saveData.CheckSaveChatProto;
        /// every other channel goes to the shared ChatData list. After storing, it updates the view
        /// and, for items whose itemType is exactly self, sends a chat record to BackstageModule.
        /// </summary>
        public static void ChatViewHandel(HeroId heroId, ChatItemData cd, bool isNew = false)
        {
            if (cd.channel == ChatEnums.ChatChannelType.siliao)        //私聊
            {
                ManagedSingleton<ChatData>.Ins.slData.AddSiLiao(heroId, cd, false, isNew);
                ManagedSingleton<ChatData>.Ins.saveData.CheckSaveChatProto(cd);
            }
            else
            {
                ManagedSingleton<ChatData>.Ins.AddItem(cd, isNew);
                // Only history (isNew false) on the guild channel sets the guild channel flag to
                // true.
                if(!isNew && cd.channel == ChatEnums.ChatChannelType.bangpai)
                {
                    ManagedSingleton<ChatData>.Ins.SetGuildChannelHD(true);
                }
            }
            freshChatView(cd.channel, cd);
            // Items retyped before this call, such as self red bags, self entrusts or
            // systemBroadSelf rows, are not self here and send no record.
            if(cd.itemType == ChatEnums.ChatViewType.self)
            {
                // Private records add the target's server id, its numeric id as a string and its
                // name, while other channels send 0 and empty strings there. Dungeon progress is
                // formatted as layer-wave, so layer 12 and wave 3 give "12-3".
                if(cd.channel == ChatEnums.ChatChannelType.siliao)
                    BackstageModule.Ins.ChatRecord(cd.heroid.Id, cd.playerName, cd.heroLevel,
                        string.Format("{0}-{1}", cd.mainDungeonLayer, cd.mainDungeonWave),
                        cd.vipLevel, GlobalModule.totalChargeRMB, (int)cd.channel,
                        ManagedSingleton<ChatData>.Ins.sourcetext,
                        cd.slTargetId.ServerId, "", cd.slTargetId.Id.ToString(), cd.targetHeroName);
                else
                    BackstageModule.Ins.ChatRecord(cd.heroid.Id, cd.playerName, cd.heroLevel,
                        string.Format("{0}-{1}", cd.mainDungeonLayer, cd.mainDungeonWave),
                        cd.vipLevel, GlobalModule.totalChargeRMB, (int)cd.channel,
                        ManagedSingleton<ChatData>.Ins.sourcetext, 0, "", "", "");
            }
        }
        /// <summary>
        /// Fills cd for a message the local hero sent, taking each field from local singletons
        /// instead of a server profile; bubbleId and talkTime are left unchanged.
        /// </summary>
        void GetSelfChatData(ChatItemData cd)
        {
            cd.itemType = GlobalModule.SelfData.HeroId.IsSame(cd.heroid) ? ChatEnums.ChatViewType.self : ChatEnums.ChatViewType.other;
            cd.playerName = GlobalModule.SelfData.Name;
            cd.playerRace = GlobalModule.SelfData.race;
            cd.heroLevel = GlobalModule.SelfData.level;
            cd.guildName = GlobalModule.SelfData.guildName;
            cd.vipLevel = GlobalModule.SelfData.Vip;
            cd.frameID = GlobalModule.SelfData.frameId;
            cd.headID = GlobalModule.SelfData.headId;
            cd.mainDungeonLayer = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxLayer;
            cd.mainDungeonWave = ManagedSingleton<DungeonData>.Ins.MainDungeon.MaxWave;
            cd.awaken = ManagedSingleton<AwakenData>.Ins.Stage;
            cd.wearTitle = ManagedSingleton<RoleTitleData>.Ins.GetWearId();

            // blackContent is derived from the already converted content, so content must be set
            // before this method runs.
            cd.blackContent = ManagedSingleton<ChatData>.Ins.otherData.GetBlackColorStr(cd.content);
            cd.audioPath = null;
            cd.slGroupNum = 0;
        }

        /// <summary>
        /// Instance-level HeroId that OnGroupLeaveOther reuses as a decode target; its contents are
        /// overwritten on each such message.
        /// </summary>
        HeroId heroId = new HeroId();

        /// <summary>
        /// 群聊相关异常部分
        /// </summary>
        /// <param name="buf"></param>
        private void OnQLChatErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            TipsUtils.ServerErrorCodeOpenTips("该服务暂不可用", errCode);
        }

        /// <summary>
        /// 返回群聊对象部分
        /// </summary>
        /// <param name="buf"></param>
        private void OnQLChatGroup(ByteBuf buf)
        {
            // The payload is a run of records with no count prefix, so the loop runs until the
            // buffer is drained; each record is a group id, a name and a member count.
            while (buf.ReadableCount > 0)
            {
                ChatGroupID cid = new ChatGroupID();
                cid.Decode(buf);
                string groupName = SocketByteUtil.ReadString(buf);
                int count = SocketByteUtil.ReadInt32(buf);

                // Records with a group id of 0 or less are still fully read, which keeps the
                // buffer aligned, but they are not stored.
                if (cid.ChatGroupId > 0)
                    ManagedSingleton<ChatData>.Ins.qlData.AddGroupSimple(cid, groupName, count);
            }
        }

        /// <summary>
        /// 返回具体群聊对象信息
        /// </summary>
        /// <param name="buf"></param>
        private void OnQLChatGroupInfo(ByteBuf buf)
        {
            ChatGroupProto cg = MessageUtils.DeSerialize<ChatGroupProto>(buf);
            ChatGroupID cid = new ChatGroupID();
            // The id is rebuilt from the proto's three parts into a ChatGroupID, the same type the
            // other group handlers decode.
            cid.Initialize(cg.Id.ServerId, cg.Id.PlatformId, cg.Id.ChatGroupId);
            if (cid.ChatGroupId > 0)
            {
                ManagedSingleton<ChatData>.Ins.qlData.AddGroupSimple(cid, cg.Name.ToStringUtf8(), cg.Member.Count);
                ManagedSingleton<ChatData>.Ins.qlData.AddGroupMembers(cid, cg);
            }
            // The list refresh happens whether or not the group was stored, and only when the
            // group-list view is selected.
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunLiaoGroup)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
            }
        }

        /// <summary>
        /// 返回群聊对象信息错误
        /// </summary>
        /// <param name="buf"></param>
        private void OnQLChatGroupInfoErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            TipsUtils.ServerErrorCodeOpenTips("id非法", code);
        }

        /// <summary>
        /// 创建群聊对象返回错误
        /// </summary>
        /// <param name="buf"></param>
        private void OnCreatGroupErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);

            // Only codes 1 and 2 show a notice; any other code is ignored silently.
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnCreatGroupErr-存在敏感字，无法创建", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnCreatGroupErr-拥有的群聊已达上限，无法建立新群", code);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 创建群聊对象返回成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnCreatGroupOk(ByteBuf buf)
        {
            
            ChatGroupID cid = new ChatGroupID();
            cid.Decode(buf);

            string groupName = SocketByteUtil.ReadString(buf);
            // A new group starts with a member count of 1. Its entry is then updated with empty
            // strings and the current server time in seconds, and its message store is created.
            ManagedSingleton<ChatData>.Ins.qlData.AddGroupSimple(cid, groupName, 1);
            ManagedSingleton<ChatData>.Ins.qlData.ChangeGroupSimple(cid, "", "", (int)(ServerTime.Ins.Time / 1000));
            ManagedSingleton<ChatData>.Ins.qlData.AddQLGroupMsg(cid);
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunLiaoGroup)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
            }
        }

        /// <summary>
        /// 成功加入群聊
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupJoin(ByteBuf buf)
        {
            ChatGroupID cid = new ChatGroupID();
            cid.Decode(buf);
            string groupname = SocketByteUtil.ReadString(buf);

            ManagedSingleton<ChatData>.Ins.qlData.AddQLGroupMsg(cid);
            ManagedSingleton<ChatData>.Ins.qlData.ChangeGroupSimple(cid, "", "", (int)(ServerTime.Ins.Time / 1000));
            // Requests the group's member list from the server after the local entry has been
            // updated.
            BaseRequester<ChatRequester>.Ins.GetChatQunMembers(cid);
        }

        /// <summary>
        /// 退出群聊返回
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupLeave(ByteBuf buf)
        {
            ChatGroupID cid = new ChatGroupID();
            cid.Decode(buf);
            ManagedSingleton<ChatData>.Ins.qlData.RemoveQunLiaoGroup(cid);
            ManagedSingleton<ChatData>.Ins.qlData.ClearQLGroupMsg(cid);
            // The view update depends on what is shown. In the group list the list is simply
            // rebuilt; in a group conversation it is rebuilt if the left group is the open one,
            // and otherwise the selection first switches to the group list.
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunLiaoGroup)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
            }
            else if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunliao)
            {
                if (ManagedSingleton<ChatData>.Ins.qlData.curQLGroup == cid)
                {
                    WindowManager.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
                }
                else
                {
                    ManagedSingleton<ChatData>.Ins.selChannelType = ChatEnums.ChatChannelType.qunLiaoGroup;
                    WindowManager.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
                }
            }
        }

        /// <summary>
        /// 其它玩家加入群聊
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupJoinOther(ByteBuf buf)
        {
            ChatGroupID cid = new ChatGroupID();
            HeroId other_heroid = new HeroId();
            cid.Decode(buf);
            other_heroid.Decode(buf);
            string name = SocketByteUtil.ReadString(buf);
            // The member list is re-requested on every join; the notice is added only when no
            // group is open or when the open group is this one.
            BaseRequester<ChatRequester>.Ins.GetChatQunMembers(cid);
            if (ManagedSingleton<ChatData>.Ins.qlData.curQLGroup == null)
            {
                string content = string.Format(Lang.Ins.Get("{0}加入了群聊"), name);
                addQunChatTips(cid, content);
            }
            else
            {
                if (ManagedSingleton<ChatData>.Ins.qlData.curQLGroup.Equals(cid))
                {
                    string content = string.Format(Lang.Ins.Get("{0}加入了群聊"), name);
                    addQunChatTips(cid, content);
                }
            }
        }

        /// <summary>
        /// 其它玩家离开群聊
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupLeaveOther(ByteBuf buf)
        {
            ChatGroupID cid = new ChatGroupID();
            cid.Decode(buf);
            // Decoded into the shared heroId field, which consumes the hero id so the name read
            // later lines up.
            heroId.Decode(buf);

            BaseRequester<ChatRequester>.Ins.GetChatQunMembers(cid);
            ManagedSingleton<ChatData>.Ins.qlData.AddQLGroupMsg(cid);
            if (ManagedSingleton<ChatData>.Ins.qlData.curQLGroup != null && ManagedSingleton<ChatData>.Ins.qlData.curQLGroup.Equals(cid))
            {
                // The departing member's name is read only when the open group matches this one;
                // otherwise it stays unread in the buffer.
                string name = SocketByteUtil.ReadString(buf);
                string content = string.Format(Lang.Ins.Get("{0}退出了群聊"), name);
                addQunChatTips(cid, content);
            }
        }

        /// <summary>
        /// 群聊出错
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupAddErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);

            // Codes 1, 3, 4 and 5 show notices; code 2 and any other code show nothing.
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnGroupAddErr-对方还不是您好友，不能添加进群", errCode);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnGroupAddErr-对方加入群聊个数已达到上限", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnGroupAddErr-群聊成员达到上限", errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnGroupAddErr-对方已经在群里了", errCode);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 群聊添加
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupAddOk(ByteBuf buf)
        {
            TipsUtils.OpenTips(Lang.Ins.Get("ChatResponser OnGroupAddOk-邀请成功"));
        }

        /// <summary>
        /// 删除群成员错误
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupDelErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);

            // Codes 1 to 3 show notices; any other code shows nothing.
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnGroupDelOk-目标ID非法", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnGroupDelOk-群聊ID非法", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("ChatResponser OnGroupDelErr-只有群主可以操作", errCode);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 删除成员成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupDelOk(ByteBuf buf)
        {
            TipsUtils.OpenTips(Lang.Ins.Get("ChatResponser OnGroupDelOk-删除群聊成员成功"));
        }

        /// <summary>
        /// 退出群聊错误
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupLeaveErr(ByteBuf buf)
        {

        }

        /// <summary>
        /// 退出群聊成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnGroupLeaveOk(ByteBuf buf)
        {
            TipsUtils.OpenTips(Lang.Ins.Get("ChatResponser OnGroupLeaveOk-退出群聊成功"));
        }

        private void OnChatMemberLineChange(ByteBuf buf)     //有玩家上线/下线，更新群
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            bool line = SocketByteUtil.ReadBool(buf);
            // The bool read is inverted before SetMemberLineState, so true on the wire is passed
            // as false.
            ManagedSingleton<ChatData>.Ins.qlData.SetMemberLineState(heroId, !line);
        }

        // 禁言返回
        private void OnChatShutUp(ByteBuf buf)
        {
            long time;
            // The mute time is read as a 64-bit integer and passed to ChatData unchanged.
            time = SocketByteUtil.ReadInt64(buf);
            ManagedSingleton<ChatData>.Ins.SetChatShutTime(time);
        }

        /// <summary>
        /// Builds a local system-channel row from str with no sender (heroid null, empty name) and
        /// the local hero's race, stores it, and lets freshChatView append it if the system channel
        /// is selected. mtype picks the row template, and tt is carried through as userCustom.
        /// </summary>
        public static void addXiTong(string str, ChatEnums.ChatViewType mtype = ChatEnums.ChatViewType.itemTemplateXT, object tt = null)
        {
            ChatItemData citemdata = new ChatItemData();
            citemdata.channel = ChatEnums.ChatChannelType.xitong;
            citemdata.content = str;
            citemdata.blackContent = ManagedSingleton<ChatData>.Ins.otherData.GetBlackColorStr(str);
            citemdata.userCustom = tt;
            citemdata.playerName = "";
            citemdata.itemType = mtype;
            citemdata.playerRace = GlobalModule.SelfData.race;
            citemdata.slGroupNum = 1;
            citemdata.audioPath = null;
            citemdata.frameID = 0;
            citemdata.equipAttach = null;
            citemdata.heroid = null;
            ManagedSingleton<ChatData>.Ins.AddItem(citemdata);
            freshChatView(ChatEnums.ChatChannelType.xitong, citemdata);
        }

        /// <summary>
        /// Stores the text as a system-channel row, not a world row, and appends it directly only
        /// when the system channel is selected, which is the same check freshChatView would make.
        /// </summary>
        public static void addWorldChatTips(string whiteText, object tt)
        {
            ChatItemData city = new ChatItemData();
            city.content = whiteText;
            city.blackContent = ManagedSingleton<ChatData>.Ins.otherData.GetBlackColorStr(whiteText);
            city.userCustom = tt;
            city.itemType = ChatEnums.ChatViewType.itemTemplateXT;
            city.channel = ChatEnums.ChatChannelType.xitong;
            ManagedSingleton<ChatData>.Ins.AddItem(city);
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.xitong)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.addListItem(city);
            }
        }

        /// <summary>
        /// Group notices go into qlData under the given group rather than the shared channel list,
        /// and are appended to the window when the group-conversation view is selected.
        /// </summary>
        public static void addQunChatTips(ChatGroupID group, string content)
        {
            ChatItemData cd = new ChatItemData();
            cd.content = content;
            cd.itemType = ChatEnums.ChatViewType.itemTemplateXT;
            cd.groupId = group;
            cd.channel = ChatEnums.ChatChannelType.qunliao;
            ManagedSingleton<ChatData>.Ins.qlData.AddQunChat(group, cd, true);
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunliao)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.addListItem(cd);
            }
        }

        /// <summary>
        /// Stores a local notice in the team channel and appends it to the window only when that
        /// channel is selected.
        /// </summary>
        public static void addTeamChatTips(string content)
        {
            ChatItemData citemdata = new ChatItemData();
            citemdata.content = content;
            citemdata.blackContent = ManagedSingleton<ChatData>.Ins.otherData.GetBlackColorStr(content);
            citemdata.itemType = ChatEnums.ChatViewType.itemTemplateXT;
            citemdata.channel = ChatEnums.ChatChannelType.duiwu;
            ManagedSingleton<ChatData>.Ins.AddItem(citemdata);
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.duiwu)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.addListItem(citemdata);
            }
        }

        public static void clearTeamChat()
        {
            List<ChatItemData> clist = ManagedSingleton<ChatData>.Ins.GetChannelList(ChatEnums.ChatChannelType.duiwu);
            // Clears the list object that GetChannelList returns, then rebuilds the window if the
            // team channel is selected.
            clist.Clear();
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.duiwu)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
            }
        }

        /// <summary>
        /// Stores a ready-built item as it is, so the caller must have set its fields; the view
        /// check uses the recruit channel regardless of cd.channel.
        /// </summary>
        public static void addZhaomuChatTips(ChatItemData cd)
        {
            ManagedSingleton<ChatData>.Ins.AddItem(cd);
            freshChatView(ChatEnums.ChatChannelType.zhaomu, cd);
        }

        /// <summary>
        /// Stores a local notice in the guild channel and appends it to the window when that
        /// channel is selected.
        /// </summary>
        public static void addGuildChatTips(string content)
        {
            List<ChatItemData> clist = ManagedSingleton<ChatData>.Ins.GetChannelList(ChatEnums.ChatChannelType.bangpai);
            ChatItemData citemdata = new ChatItemData();
            citemdata.content = content;
            citemdata.blackContent = ManagedSingleton<ChatData>.Ins.otherData.GetBlackColorStr(content);
            citemdata.itemType = ChatEnums.ChatViewType.itemTemplateXT;
            citemdata.channel = ChatEnums.ChatChannelType.bangpai;
            ManagedSingleton<ChatData>.Ins.AddItem(citemdata);
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.bangpai)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.addListItem(citemdata);
            }
        }

        /// <summary>
        /// Clears the guild channel's list object in place and rebuilds the window if that channel
        /// is selected.
        /// </summary>
        public static void clearGuildChat()
        {
            List<ChatItemData> clist = ManagedSingleton<ChatData>.Ins.GetChannelList(ChatEnums.ChatChannelType.bangpai);
            clist.Clear();
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.bangpai)
            {
                WindowManager.Ins.GetShowed<ChatWindow>()?.FreshSelChannelList();
            }
        }

        /// <summary>
        /// Decides how the open ChatWindow reflects a new item; with no window shown nothing
        /// happens, since callers have already stored the item.
        /// </summary>
        public static void freshChatView(ChatEnums.ChatChannelType channel, ChatItemData cd)
        {
            ChatWindow chatWindow = WindowManager.Ins.GetShowed<ChatWindow>();
            if (chatWindow != null)
            {
                // Private and group items rebuild the whole list when either their conversation
                // view or their group-list view is selected, and return without appending a row.
                if (channel == ChatEnums.ChatChannelType.siliao)
                {
                    if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siLiaoGroup || ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siliao)
                    {
                        chatWindow.FreshSelChannelList();
                    }
                    return;
                }
                else if (channel == ChatEnums.ChatChannelType.qunliao)
                {
                    if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunLiaoGroup || ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.qunliao)
                    {
                        chatWindow.FreshSelChannelList();
                    }
                    return;
                }

                // Any other channel appends only this one row, and only when it is the selected
                // channel.
                if (channel == ManagedSingleton<ChatData>.Ins.selChannelType)
                {
                    chatWindow.addListItem(cd);
                }
            }
        }
    }
}
