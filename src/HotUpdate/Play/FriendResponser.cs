/*
 * Decodes server messages for the Friend module, applies them to FriendData and raises EventModule
 * events so UI code can refresh. OnInit maps each EFriendResp code to a handler. Handlers that
 * carry player data decode it with ReadFriendInfo, whose read order must match the server's field
 * order exactly. Handlers that change a list re-sort it afterwards, while error handlers only show
 * tips with the server's code.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class FriendResponser : BaseResponser
    {
        public override int ModId => (int)EModId.Friend;

        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add((int)EFriendResp.Get_Ok, OnGetOk);
            handlers.Add((int)EFriendResp.Remove_Err, OnRemoveErr);
            handlers.Add((int)EFriendResp.Remove_Ok, OnRemoveOk);
            handlers.Add((int)EFriendResp.Add_Err, OnAddErr);
            handlers.Add((int)EFriendResp.Add_Req, OnAddReq);
            handlers.Add((int)EFriendResp.AddReply_Err, OnAddReplyErr);
            handlers.Add((int)EFriendResp.AddReplied, OnAddReplied);
            handlers.Add((int)EFriendResp.Add_Ok, OnAddOk);
            handlers.Add((int)EFriendResp.Search_Err, OnSearchErr);
            handlers.Add((int)EFriendResp.Search_Ok, OnSearchOk);
            handlers.Add((int)EFriendResp.Recommend_Ok, OnRecommendOk);
            handlers.Add((int)EFriendResp.BlackList_Err, OnBlackListErr);
            handlers.Add((int)EFriendResp.BlackList_Ok, OnBlackListOk);
            handlers.Add((int)EFriendResp.Online, OnOnline);
            handlers.Add((int)EFriendResp.Offline, OnOffline);
        }

        /// <summary>
        /// The reply is a run of complete records with no count, so records are read until the
        /// buffer is empty. Both lists are then sorted once, and FriendModule.OnInitialize runs
        /// after the Friend_Get event.
        /// </summary>
        private void OnGetOk(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                ManagedSingleton<FriendData>.Ins.UpdateFriendInfo(ReadFriendInfo(buf));
            }
            ManagedSingleton<FriendData>.Ins.SortFriendInfo(false);
            ManagedSingleton<FriendData>.Ins.SortFriendInfo(true);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_Get);
            ManagedSingleton<FriendModule>.Ins.OnInitialize();
        }

        private void OnRemoveErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            if (err == (int)EFriendRemoveErr.NotFind)
            {
                TipsUtils.ServerErrorCodeOpenTips("id非法", err);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", err);
            }
        }

        /// <summary>
        /// The trailing flag decides whether the removal tip appears. RemoveFriendInfo's result
        /// then picks the blacklist or friend removal event.
        /// </summary>
        private void OnRemoveOk(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            bool other = SocketByteUtil.ReadBool(buf);
            if (!other)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("删除好友成功"));
            }

            if (ManagedSingleton<FriendData>.Ins.RemoveFriendInfo(heroId))
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("成功移除黑名单"));
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_BlackListRemove);
            }
            else
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_FriendRemove);
            }
        }

        /// <summary>
        /// Maps the add error code to a tip; unknown codes show the undefined-error tip with the
        /// code.
        /// </summary>
        private void OnAddErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case (int)EFriendAddErr.Exist:
                    TipsUtils.OpenLangTips("已经是好友或在黑名单中");
                    TipsUtils.ServerErrorCodeOpenTips("已经是好友或在黑名单中", err);
                    break;
                case (int)EFriendAddErr.NotOnline:
                    TipsUtils.ServerErrorCodeOpenTips("目标不在线", err);
                    break;
                case (int)EFriendAddErr.FriendFulled:
                    TipsUtils.ServerErrorCodeOpenTips("好友列表满了", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", err);
                    break;
            }
        }

        /// <summary>
        /// Dropped before decoding when the player has turned requests off, and after reading the
        /// id when that hero is already pending. The id comes first on the wire, so the record is
        /// read without it and without the trailing flags, then given the decoded id.
        /// </summary>
        private void OnAddReq(ByteBuf buf)
        {
            if (!ManagedSingleton<FriendData>.Ins.CanAddFriend)
            {
                return;
            }

            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            if (ManagedSingleton<FriendData>.Ins.InFriendReq(heroId))
            {
                return;
            }
            FriendInfo info = ReadFriendInfo(buf, false, false);
            info.heroId = heroId;
            ManagedSingleton<FriendData>.Ins.AddFriendReq(info);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_FriendRequestAdd);
        }

        private void OnAddReplyErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case (int)EFriendReplyErr.NoExist:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", err);
                    break;
                case (int)EFriendReplyErr.FriendFulled:
                    TipsUtils.ServerErrorCodeOpenTips("好友列表满了", err);
                    break;
                case (int)EFriendReplyErr.NotOnline:
                    TipsUtils.ServerErrorCodeOpenTips("对方已下线", err);
                    break;
                case (int)EFriendReplyErr.BTheyFulled:
                    TipsUtils.ServerErrorCodeOpenTips("对方好友已满", err);
                    break;
                case (int)EFriendReplyErr.BTheyBlack:
                    TipsUtils.ServerErrorCodeOpenTips("对方把你放到了黑名单中", err);
                    break;
                case (int)EFriendReplyErr.Dif:
                    TipsUtils.ServerErrorCodeOpenTips("不是一个区服的玩家", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", err);
                    break;
            }
        }

        /// <summary>
        /// The reply ends the local cooldown and removes any pending incoming request from the same
        /// hero, firing the removal event with its index. The name and agree flag follow the id in
        /// the buffer and choose the tip.
        /// </summary>
        private void OnAddReplied(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            ManagedSingleton<FriendData>.Ins.RemoveMyFriendRequest(heroId);
            if (ManagedSingleton<FriendData>.Ins.InFriendReq(heroId))
            {
                int index = ManagedSingleton<FriendData>.Ins.RemoveFriendReq(heroId);
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_FriendRequestRemove, null, index);
            }

            string name = SocketByteUtil.ReadString(buf);
            bool agree = SocketByteUtil.ReadBool(buf);
            if (agree)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("{0} 已同意您的添加好友请求", name));
            }
            else
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("{0} 已拒绝您的添加好友请求", name));
            }
        }

        /// <summary>
        /// The record's blackListed flag comes from the wire, so UpdateFriendInfo files it in the
        /// matching list.
        /// </summary>
        private void OnAddOk(ByteBuf buf)
        {
            ManagedSingleton<FriendData>.Ins.UpdateFriendInfo(ReadFriendInfo(buf));
            ManagedSingleton<FriendData>.Ins.SortFriendInfo(false);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_FriendAdd);
        }

        /// <summary>
        /// While the search has not timed out, the timer is still pending, so it is cancelled
        /// before the error tip is shown.
        /// </summary>
        private void OnSearchErr(ByteBuf buf)
        {
            if (!ManagedSingleton<FriendData>.Ins.SearchFailed)
            {
                Timer.Clear(ManagedSingleton<FriendModule>.Ins.OnTimerSearch);
            }
            int err = SocketByteUtil.ReadInt32(buf);
            if (err == (int)EFriendSearchErr.NameEmpty)
            {
                TipsUtils.ServerErrorCodeOpenTips("不能为空", err);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", err);
            }
        }

        /// <summary>
        /// Ignored if the timeout already fired. Otherwise the timer is cancelled, and results are
        /// kept only when the echoed name matches SearchName, so a reply to an older search is
        /// dropped. first is taken before adding and is passed with Friend_Search.
        /// </summary>
        private void OnSearchOk(ByteBuf buf)
        {
            if (ManagedSingleton<FriendData>.Ins.SearchFailed)
            {
                return;
            }
            Timer.Clear(ManagedSingleton<FriendModule>.Ins.OnTimerSearch);
            string name = SocketByteUtil.ReadString(buf);
            if (name == ManagedSingleton<FriendData>.Ins.SearchName)
            {
                bool first = !ManagedSingleton<FriendData>.Ins.HasSearchList;
                while (buf.ReadableCount > 0)
                {
                    ManagedSingleton<FriendData>.Ins.AddSearchList(ReadFriendInfo(buf, false));
                }
                // Checked after filtering, so a reply whose players are all friends or blacklisted
                // also shows the not-found tip.
                if (ManagedSingleton<FriendData>.Ins.GetSearchListCount() <= 0)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("查找不到对应的玩家"));
                }
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_Search, null, first);
            }
        }

        /// <summary>
        /// Recommend records lack the trailing flags, and Friend_Recommend fires only when the
        /// stored list was empty before this reply.
        /// </summary>
        private void OnRecommendOk(ByteBuf buf)
        {
            bool first = !ManagedSingleton<FriendData>.Ins.HasRecommendList;
            while (buf.ReadableCount > 0)
            {
                ManagedSingleton<FriendData>.Ins.AddRecommendList(ReadFriendInfo(buf, false));
            }
            if (first)
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_Recommend);
            }
        }

        private void OnBlackListErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case (int)EFriendBlackListErr.BlackListFulled:
                    TipsUtils.ServerErrorCodeOpenTips("黑名单满了", err);
                    break;
                case (int)EFriendBlackListErr.NotOnline:
                    TipsUtils.ServerErrorCodeOpenTips("目标不在线", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", err);
                    break;
            }
        }

        /// <summary>
        /// When more bytes follow the id, a full record with its flags is read and stored by its
        /// blackListed flag. Otherwise the hero is moved from the friend list to the blacklist,
        /// which changes both lists, so both are sorted.
        /// </summary>
        private void OnBlackListOk(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            if (buf.ReadableCount > 0)
            {
                FriendInfo info = ReadFriendInfo(buf, true, false);
                info.heroId = heroId;
                ManagedSingleton<FriendData>.Ins.UpdateFriendInfo(info);
                ManagedSingleton<FriendData>.Ins.SortFriendInfo(true);
            }
            else
            {
                ManagedSingleton<FriendData>.Ins.MoveFriendToBlackList(heroId);
                ManagedSingleton<FriendData>.Ins.SortFriendInfo(false);
                ManagedSingleton<FriendData>.Ins.SortFriendInfo(true);
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_BlackListAdd);
        }

        /// <summary>
        /// info is null when the hero is not on the friend list, and the event carries that null.
        /// </summary>
        private void OnOnline(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            FriendInfo info = ManagedSingleton<FriendData>.Ins.SetFriendOnlineStatus(heroId, true);
            ManagedSingleton<FriendData>.Ins.SortFriendInfo(false);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_Online, null, info);
        }

        private void OnOffline(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            FriendInfo info = ManagedSingleton<FriendData>.Ins.SetFriendOnlineStatus(heroId, false);
            ManagedSingleton<FriendData>.Ins.SortFriendInfo(false);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Friend_Offline, null, info);
        }

        /// <summary>
        /// Reads fields in a fixed server order, and the guild id and name are present only after a
        /// true hasGuild flag. completion reads the trailing blackListed and online flags, and
        /// readedHeroId false skips the leading id for messages that have already decoded it.
        /// </summary>
        private FriendInfo ReadFriendInfo(ByteBuf buf, bool completion = true, bool readedHeroId = true)
        {
            FriendInfo info = new FriendInfo();
            if (readedHeroId)
            {
                info.heroId = new HeroId();
                info.heroId.Decode(buf);
            }
            info.name = SocketByteUtil.ReadString(buf);
            info.level = SocketByteUtil.ReadInt32(buf);
            info.Power = BigInt.Decode(buf);
            info.frameId = SocketByteUtil.ReadInt32(buf);
            info.vip = SocketByteUtil.ReadInt32(buf);
            info.headId = SocketByteUtil.ReadInt32(buf);
            info.mainDungeonLayer = SocketByteUtil.ReadInt32(buf);
            info.mainDungeonWave = SocketByteUtil.ReadInt32(buf);
            info.awaken = SocketByteUtil.ReadInt32(buf);
            bool hasGuild = SocketByteUtil.ReadBool(buf);
            if (hasGuild)
            {
                info.guildId = new GuildId();
                info.guildId.Decode(buf);
                info.guildName = SocketByteUtil.ReadString(buf);
            }
            info.WearTitle = SocketByteUtil.ReadInt32(buf);
            info.teamUpStage = SocketByteUtil.ReadInt32(buf);
            info.meridianStage = SocketByteUtil.ReadInt32(buf);
            info.zoneID = SocketByteUtil.ReadInt32(buf);
            info.sectionId = SocketByteUtil.ReadInt32(buf);
            if (completion)
            {
                info.blackListed = SocketByteUtil.ReadBool(buf);
                info.online = SocketByteUtil.ReadBool(buf);
            }
            return info;
        }
    }
}
