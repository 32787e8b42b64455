/*
 * Decodes guild messages from the server out of ByteBuf payloads and turns them into client state,
 * on-screen tips and events. OnInit fills the inherited handlers table, pairing each number under
 * this module with one private method. Each handler reads its fields from the buffer in a fixed
 * order, so the read sequence has to match the server's layout field for field. Error handlers
 * read an int code and map it to a localized tip, with a formatted fallback for codes they don't
 * list. Success handlers write into shared singletons such as GuildInfoData, GuildLotteryData,
 * GuildWineData and GuildGuardianData, then fire an EventModule event so listeners can refresh
 * after the data is in place.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using LitJson;
using Proto;
namespace HotUpdate.Play
{
    /// <summary>
    /// Keeps no fields of its own. Everything it changes lives in the singletons it writes, and the
    /// handlers table, OnInit and OnInitPriority come from BaseResponser.
    /// </summary>
    public class GuildResponser : BaseResponser
    {
        /// <summary>
        /// Module number this responder reports through the base class. The numbers added in OnInit
        /// are separate keys that sit inside this module.
        /// </summary>
        public override int ModId => 22;

        
        /// <summary>
        /// Registers one method per message number. The keys run from 0 to 76 with no gaps. Many
        /// features come as an Err/Ok pair on neighbouring numbers, for example create on 9 and 10.
        /// Changing a key, or pointing it at another method, changes which parser reads that
        /// message's bytes.
        /// </summary>
        protected override void OnInit()
        {
            this.handlers.Add(0, OnGuildErr);
            this.handlers.Add(1, OnGuildChanged);
            this.handlers.Add(2, OnGuildCreated);
            this.handlers.Add(3, OnGuildEnter);
            this.handlers.Add(4, OnGuildMemberEnter);
            this.handlers.Add(5, OnGuildMemberLeave);
            this.handlers.Add(6, OnGuildListGetOk);
            this.handlers.Add(7, OnGuildGetErr);
            this.handlers.Add(8, OnGuildGetOk);
            this.handlers.Add(9, OnGuildCreateErr);
            this.handlers.Add(10, OnGuildCreateOk);
            this.handlers.Add(11, OnGuildApplyErr);
            this.handlers.Add(12, OnGuildApplyOk);
            this.handlers.Add(13, OnGuildApplyGetErr);
            this.handlers.Add(14, OnGuildApplyGetOk);
            this.handlers.Add(15, OnGuildApplyrReq);
            this.handlers.Add(16, OnGuildApplyReqApproveErr);
            this.handlers.Add(17, OnGuildApplyReqApproveOk);
            this.handlers.Add(18, OnGuildInviteErr);
            this.handlers.Add(19, OnGuildInviteOk);
            this.handlers.Add(20, OnGuildInviteReq);
            this.handlers.Add(21, OnGuildReqReplyErr);
            this.handlers.Add(22, OnGuildLeaveErr);
            this.handlers.Add(23, OnGuildLeaveOk);
            this.handlers.Add(24, OnGuildKickErr);
            this.handlers.Add(25, OnGuildKickOk);
            this.handlers.Add(26, OnGuildBeKickedOut);
            this.handlers.Add(27, OnGuildAnnouncementEditErr);
            this.handlers.Add(28, OnGuildAnnouncementEditOk);
            this.handlers.Add(29, OnGuildAnnouncementChanged);
            this.handlers.Add(30, OnGuildDeclarationEditErr);
            this.handlers.Add(31, OnGuildDeclarationEditOk);
            this.handlers.Add(32, OnGuildJoinSetErr);
            this.handlers.Add(33, OnGuildJoinSetOk);
            this.handlers.Add(34, OnGuildAppointErr);
            this.handlers.Add(35, OnGuildAppointOk);
            this.handlers.Add(36, OnGuildPositionChanged);
            this.handlers.Add(37, OnGuildMemberPositionChanged);
            this.handlers.Add(38, OnGuildLeaderChangeErr);
            this.handlers.Add(39, OnGuildLeaderChangeOk);
            this.handlers.Add(40, OnGuildLeaderChanged);
            this.handlers.Add(41, OnGuildContributeErr);
            this.handlers.Add(42, OnGuildContributeOk);
            this.handlers.Add(43, OnGuildHeroContributeUpdate);
            this.handlers.Add(44, OnGuildMoneyAndResourcecountUpdate);
            this.handlers.Add(45, OnGuildGetInfoErr);
            this.handlers.Add(46, OnGuildGetInfoOk);
            this.handlers.Add(47, OnGuildLevelUpgradeErr);
            this.handlers.Add(48, OnGuildLevelUpgradeOk);
            this.handlers.Add(49, OnGuildLevelChanged);
            this.handlers.Add(50, OnGuildShopUpgradeErr);
            this.handlers.Add(51, OnGuildShopUpgradeOk);
            this.handlers.Add(52, OnGuildShopLevelChange);
            this.handlers.Add(53, OnGuildDissolveErr);
            this.handlers.Add(54, OnGuildDissolveOk);
            this.handlers.Add(55, OnGuildDissolveWarn);
            this.handlers.Add(56, OnGuildImpeachErr);
            this.handlers.Add(57, OnGuildImpeachOk);
            this.handlers.Add(58, OnGuildImpeachBroadcast);
            this.handlers.Add(59, OnGuildImpeached);
            this.handlers.Add(60, OnGuildImpeachFail);
            this.handlers.Add(61, OnGuildRandomErr);
            this.handlers.Add(62, OnGuildRandomOk);
            this.handlers.Add(63, OnGuildRandomPrizeGetErr);
            this.handlers.Add(64, OnGuildRandomPrizeGetOk);
            this.handlers.Add(65, OnGuildSignInErr);
            this.handlers.Add(66, OnGuildSignInOk);
            this.handlers.Add(67, OnGuildDrinkErr);
            this.handlers.Add(68, OnGuildDrinkOk);
            this.handlers.Add(69, OnGuildDrinkLockErr);
            this.handlers.Add(70, OnGuildDrinkLockOk);
            this.handlers.Add(71, OnGuildTotemModifyErr);
            this.handlers.Add(72, OnGuildTotemModifyOk);
            // Keys 73 to 76 belong to the guardian-pet replies: upgrade error 73, upgrade success
            // 74, training error 75 and training success 76. They are added here in a different
            // sequence from the number order.
            handlers.Add(74, OnGuildToPetUpOk);
            handlers.Add(73, OnGuildToPetUpErr);
            handlers.Add(76, OnGuildToPetTrainOK);
            handlers.Add(75, OnGuildToPetTrainErr);
        }

        /// <summary>
        /// Empty override, so this responder sets up no priority entries.
        /// </summary>
        protected override void OnInitPriority() {
            
        }

        /// <summary>
        /// General guild error. Code 1 shows the fixed service-unavailable tip. Any other code is
        /// built into the lookup key itself and is also passed to string.Format. With code 5, for
        /// example, the key ends in 5, and a localized text holding {0} would show 5.
        /// </summary>
        private void OnGuildErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            if (code == 1)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派服务暂不可用"));
            } else {
                TipsUtils.OpenTips(string.Format(
                    Singleton<Lang>.Ins.Get($"帮派通用错误码未知错误{code}"),
                    code));
            }

        }

        /// <summary>
        /// The guild id and guild name follow in the stream only when the flag is true. Their reads
        /// must stay inside the branch, or a false message would be read past its end.
        /// </summary>
        private void OnGuildChanged(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            bool ok = SocketByteUtil.ReadBool(buf);
            if (ok)
            {
                long guildId = GuildId.ToLong(buf);
                string guild = SocketByteUtil.ReadString(buf);
            }
        }

        private void OnGuildCreated(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            string name = SocketByteUtil.ReadString(buf);
            long guildId = GuildId.ToLong(buf);
            string guild = SocketByteUtil.ReadString(buf);
        }

        /// <summary>
        /// Entering a guild stores the id, name and level in GuildInfoData before Guild_Enter_Ok
        /// fires, so listeners read the new values. It then asks for the full guild record, calls
        /// SystemId.Open(69) and requests stronghold data.
        /// </summary>
        private void OnGuildEnter(ByteBuf buf)
        {
            GuildId guildId = new GuildId();
            // GuildId.Decode consumes the id bytes first. The name and level reads depend on the
            // position it leaves behind.
            guildId.Decode(buf);
            ManagedSingleton<GuildInfoData>.Ins.ID = guildId;
            ManagedSingleton<GuildInfoData>.Ins.Name = SocketByteUtil.ReadString(buf);
            ManagedSingleton<GuildInfoData>.Ins.Level = SocketByteUtil.ReadInt32(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Enter_Ok);
            // The request is sent after the event has fired. The reply comes back later on number
            // 8 (OnGuildGetOk) or number 7 (OnGuildGetErr).
            BaseRequester<GuildRequester>.Ins.OnGuildGet();
            SystemId.Open(69);
            BaseRequester<StrongholdRequester>.Ins.OnStrongholdGet();
        }

        /// <summary>
        /// Posts a join notice to guild chat. Decoding the hero id moves the read position past it,
        /// so the name read that follows starts in the right place.
        /// </summary>
        private void OnGuildMemberEnter(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            string name = SocketByteUtil.ReadString(buf);
            // The localized text holds one {0} slot, and the member name from the payload fills
            // it.
            ChatResponser.addGuildChatTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】加入了门派"), new object[]
            {
                name
            }));
        }

        /// <summary>
        /// Mirrors OnGuildMemberEnter with the leave text. The hero id is decoded first so the name
        /// read lines up.
        /// </summary>
        private void OnGuildMemberLeave(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            string name = SocketByteUtil.ReadString(buf);
            ChatResponser.addGuildChatTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】退出了门派"), new object[]
            {
                name
            }));
        }

        /// <summary>
        /// Rebuilds the shared guild list in place. The list instance that GuildCreateData returns
        /// is cleared and refilled, so any holder of that same reference sees the new entries. The
        /// leading flag is read only to step past it. When nothing follows the flag, the list ends
        /// up empty and Guild_List_Get_Ok still fires.
        /// </summary>
        private void OnGuildListGetOk(ByteBuf buf)
        {
            bool once = SocketByteUtil.ReadBool(buf);

            List<GuildInfo> guildInfos = ManagedSingleton<GuildCreateData>.Ins.GetGuildList();
            guildInfos.Clear();

            // There is no count prefix. Records are read back to back until ReadableCount reaches
            // zero, so every field of a record must be read for the next record to start at its
            // first byte.
            while (buf.ReadableCount > 0)
            {
                GuildInfo guildInfo = new GuildInfo();
                guildInfo.guildId = new GuildId();
                guildInfo.guildId.Decode(buf);
                guildInfo.name = SocketByteUtil.ReadString(buf);
                guildInfo.level = SocketByteUtil.ReadInt32(buf);
                guildInfo.memberCount = SocketByteUtil.ReadInt32(buf);
                guildInfo.powerValue = SocketByteUtil.ReadInt64(buf);
                guildInfo.guildNotice = SocketByteUtil.ReadString(buf);
                // The join mode arrives as a plain int and is converted with ToEnum to
                // EJoinGuildMode.
                guildInfo.joinMode = SocketByteUtil.ReadInt32(buf).ToEnum<EJoinGuildMode>();
                guildInfo.joinLayer = SocketByteUtil.ReadInt64(buf);
                guildInfo.totem = SocketByteUtil.ReadInt32(buf);
                // The leader id is decoded into a fresh HeroId on each record, so records never
                // share an id object.
                guildInfo.leaderID = new HeroId();
                guildInfo.leaderID.Decode(buf);
                guildInfo.leaderName = SocketByteUtil.ReadString(buf);
                guildInfo.leaderRace = SocketByteUtil.ReadInt32(buf);
                guildInfo.leaderFrame = SocketByteUtil.ReadInt32(buf);

                // isApplyed stores 1 or 0 rather than a bool. An expiry time follows in the stream
                // only when the flag is true. When it is false, expiredTime keeps the value a new
                // GuildInfo starts with, and the next record begins straight after the flag.
                bool apply = SocketByteUtil.ReadBool(buf);
                guildInfo.isApplyed = apply ? 1 : 0;
                if (apply)
                {
                    long expiredTime = SocketByteUtil.ReadInt64(buf);
                    guildInfo.expiredTime = expiredTime;
                }

                guildInfos.Add(guildInfo);
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_List_Get_Ok);
        }

        /// <summary>
        /// Code 1 shows no tip, and every other code shows the formatted unknown-error text. Either
        /// way it then fires Guild_Get_Ok and calls GuildModule.OnInitialize, the same two calls
        /// that close OnGuildGetOk. Code waiting on that event is therefore reached whether or not
        /// the fetch succeeded.
        /// </summary>
        private void OnGuildGetErr(ByteBuf buf)
        {
            int errCode = SocketByteUtil.ReadInt32(buf);
            if (errCode != 1)
            {
                // The inner Format builds the key as the prefix followed by the code in brackets,
                // so code 3 gives the prefix and then [3]. The outer Format passes the code again
                // for any {0} in the localized result.
                TipsUtils.OpenTips(string.Format(
                    Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "获取自己的帮派失败未知错误ID", errCode)),
                    errCode));
            }
            
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Get_Ok);
            
            ManagedSingleton<GuildModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// Applies the full guild record. A GuildProto is deserialized first and handed to
        /// GuildInfoData and, when present, to the guardian data. Raw fields follow in this order:
        /// pool money, lottery count, prize flag, last box results, per-hero lottery numbers,
        /// practice times, challenge times, max hurt, drink count, wine slots and guardian stats.
        /// Each read must keep this sequence. The event and OnInitialize run last so they see the
        /// filled data.
        /// </summary>
        private void OnGuildGetOk(ByteBuf buf)
        {
            GuildProto guildProto = MessageUtils.DeSerialize<GuildProto>(buf);
            ManagedSingleton<GuildInfoData>.Ins.ParserMyGuildData(guildProto);
            // The null-conditional skips the guardian parse when Data is null. The proto was
            // already consumed by DeSerialize, so the buffer position is the same either way.
            ManagedSingleton<GuildGuardianModule>.Ins.Data?.ParserMyGuildGuardianData(guildProto);

            ManagedSingleton<GuildLotteryData>.Ins.LastPoolMoney = SocketByteUtil.ReadInt64(buf); //上次福利池奖金
            ManagedSingleton<GuildLotteryData>.Ins.LotteryCount = SocketByteUtil.ReadInt32(buf); //抽签次数
            ManagedSingleton<GuildLotteryData>.Ins.PrizeStatus = SocketByteUtil.ReadBool(buf); //是否可领取
            // Resetting LotteryResultCopy to -1 means the next OnGuildRandomOk copies the current
            // result and snapshots the box list, because that method treats -1 as having no copy
            // yet.
            ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy = -1; //重置抽签结果

            // Box results are replaced. The old list is copied into GuildLotteryBoxsCloneResult,
            // then cleared and refilled with lastCount ints. With lastCount 3 and an old list of
            // [4, 7], the clone becomes [4, 7] and the list becomes the three new ints. A count of
            // zero or below still makes the clone and clears the list, but reads no ints.
            int lastCount = SocketByteUtil.ReadInt32(buf); //上次抽取结果
            if (lastCount > 0)
            {
                // The list is created on first use, so the copy constructor below never receives
                // null.
                if (ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult == null)
                {
                    ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult = new List<int>();
                }

                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult = new List<int>(ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult);

                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Clear();
                for (int i = 0; i < lastCount; i++)
                {
                    ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Add(SocketByteUtil.ReadInt32(buf));
                }
            }
            else
            {
                // Same null guard as the branch above. Both branches keep the result list non-null
                // before it is copied and cleared.
                if (ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult == null)
                {
                    ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult = new List<int>();
                }

                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult = new List<int>(ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult);

                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Clear();
            }

            // Each entry is two ints, a hero id and a number, handed to SetLotteryInfo. A count of
            // zero reads nothing and leaves the stored entries to SetLotteryInfo's earlier state.
            int lotteryInfoCount = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < lotteryInfoCount; i++)
            {
                int heroId = SocketByteUtil.ReadInt32(buf);
                int number = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<GuildLotteryData>.Ins.SetLotteryInfo(heroId, number);
            }

            //门派秘境
            ManagedSingleton<GuildPracticeData>.Ins.PracticeInfo.Times = SocketByteUtil.ReadInt32(buf); //剩余次数
            ManagedSingleton<GuildPracticeData>.Ins.PracticeInfo.ChallengeTimes = SocketByteUtil.ReadInt32(buf); //挑战次数
            // BigInt.Decode reads the max-hurt value from the same buffer. It has to stay between
            // the challenge count and the drink count to keep later fields aligned.
            ManagedSingleton<GuildPracticeData>.Ins.MaxHurt = BigInt.Decode(buf); //最高伤害

            //门派佳酿信息
            ManagedSingleton<GuildWineData>.Ins.DrinkCount = SocketByteUtil.ReadInt32(buf);

            // Wine slots are count-prefixed here, and each slot reads an int, a long and a bool.
            // C# evaluates arguments left to right, so the parameter order of this call is the
            // order on the wire. With len 2, slots 0 and 1 are set.
            int len = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < len; i++)
            {
                ManagedSingleton<GuildWineData>.Ins.SetGuildWineArr(i, SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt64(buf), SocketByteUtil.ReadBool(buf));
            }
            
            // Guardian stats are the last block. When Data is null this block is left unread, and
            // because nothing is read after it, no later field is misaligned.
            ManagedSingleton<GuildGuardianModule>.Ins.Data?.ParserMyGuardianStatsData(buf);//守护兽属性和养成
            

            // Fired only after every singleton above has been written, so listeners see complete
            // data.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Get_Ok);
            ManagedSingleton<GuildModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// Maps creation error codes 1 to 8 to fixed tips. Code 2 goes through OpenLangTips with
        /// its key, while the others look up Lang and call OpenTips. Any other code uses the
        /// bracketed unknown-error fallback.
        /// </summary>
        private void OnGuildCreateErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("钱不够"));
                    break;

                case 2:
                    TipsUtils.OpenLangTips("很抱歉，该门派名称已存在，请重新输入");
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("名字或宣言长度非法"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("图腾id非法"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已经有帮派了"));
                    break;

                case 6:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("创建中"));
                    break;

                case 7:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("方式非法"));
                    break;

                case 8:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("主线副本层数非法"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(
                        Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "创建帮派失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Success carries no fields. It requests the new guild's record (answered on number 8),
        /// fires Guild_Create_Ok, shows the success tip and calls SystemId.Open(69), the same call
        /// OnGuildEnter makes.
        /// </summary>
        private void OnGuildCreateOk(ByteBuf buf)
        {
            BaseRequester<GuildRequester>.Ins.OnGuildGet(); //获取己方帮派信息
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Create_Ok);
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("门派创建成功"));
            SystemId.Open(69);
        }

        /// <summary>
        /// Codes 1 to 12 each map to one tip. Codes outside that range, including 0 and negatives,
        /// use the bracketed fallback with the code.
        /// </summary>
        private void OnGuildApplyErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("在帮派中"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派id非法"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没飞升"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("申请个数达到上限"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派申请人数过多"));
                    break;

                case 6:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已经申请过该帮派了"));
                    break;

                case 7:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("正在创建帮派中"));
                    break;

                case 8:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标帮派满员了"));
                    break;

                case 9:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标帮派拒绝任何申请"));
                    break;

                case 10:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("未达到入帮条件"));
                    break;

                case 11:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派副本时间内"));
                    break;
                case 12:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("CD中"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(
                        Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "申请入帮失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildApplyOk(ByteBuf buf)
        {
            long guildId = GuildId.ToLong(buf);
            long expiredTime = SocketByteUtil.ReadInt64(buf);
        }

        /// <summary>
        /// Codes 1 and 2 give the no-guild and no-permission tips, which many handlers below reuse
        /// for the same numbers.
        /// </summary>
        private void OnGuildApplyGetErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(
                        Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "获取申请列表失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Records are read back to back until the buffer is empty: hero id, name, level, race, a
        /// long time and a frame int, in that order.
        /// </summary>
        private void OnGuildApplyGetOk(ByteBuf buf)
        {
            while (buf.ReadableCount > 0)
            {
                HeroId heroId = new HeroId();
                heroId.Decode(buf);
                string name = SocketByteUtil.ReadString(buf);
                int level = SocketByteUtil.ReadInt32(buf);
                int race = SocketByteUtil.ReadInt32(buf);
                long time = SocketByteUtil.ReadInt64(buf);
                int raceFrame = SocketByteUtil.ReadInt32(buf);
            }
        }

        private void OnGuildApplyrReq(ByteBuf buf)
        {
        }

        /// <summary>
        /// Approval errors 1 to 6 map to fixed tips. Any other code uses the bracketed fallback.
        /// </summary>
        private void OnGuildApplyReqApproveErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标非法（比如过期了，或别人已经审批了）"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标已经有帮派了"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派已经满员了"));
                    break;

                case 6:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派副本时间内"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(
                        Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "入帮申请审批失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildApplyReqApproveOk(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            bool accept = SocketByteUtil.ReadBool(buf);
            string name = SocketByteUtil.ReadString(buf);
        }

        /// <summary>
        /// Invite errors 1 to 7 map to fixed tips, and the rest fall through to the fallback with
        /// the code.
        /// </summary>
        private void OnGuildInviteErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标已经有帮派了"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标没在线"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标未飞升"));
                    break;

                case 6:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派满员了"));
                    break;

                case 7:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派副本时间内"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(
                        Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "邀请入帮失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildInviteOk(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
        }

        private void OnGuildInviteReq(ByteBuf buf)
        {
            string info = SocketByteUtil.ReadString(buf);
            long guildId = GuildId.ToLong(buf);
            string name = SocketByteUtil.ReadString(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            int memberCount = SocketByteUtil.ReadInt32(buf);
            long powerValue = SocketByteUtil.ReadInt64(buf);
        }

        /// <summary>
        /// Reply-to-invite errors 1 to 4 map to fixed tips. Other codes show the formatted
        /// fallback.
        /// </summary>
        private void OnGuildReqReplyErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("你已经有帮派了"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派id非法"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("邀请过期"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标帮派人员已满"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "邀请入帮回应失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Code 3 goes through OpenLangTips with its key. Codes 1 and 2 use Lang.Get with OpenTips,
        /// and other codes use the fallback.
        /// </summary>
        private void OnGuildLeaveErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("你没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮主不能直接退"));
                    break;

                case 3:
                    TipsUtils.OpenLangTips("当前门派活动期间，无法退出门派");
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "离开帮派失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Leaving resets local guild state, clears queued windows and closes all windows, then
        /// sets the time before which the player may join again. After that it fires Guild_Leave_Ok
        /// and clears the guild chat channel.
        /// </summary>
        private void OnGuildLeaveOk(ByteBuf buf)
        {
            TipsUtils.OpenLangTips("您已成功退出门派");
            ManagedSingleton<GuildInfoData>.Ins.OnLeaveGuild();
            Singleton<QueueWindowModule>.Ins.Clear();
            Singleton<WindowManager>.Ins.CloseAll();

            // The multiplication turns an hour count into milliseconds. With enterCD 24,
            // NextEnterTime becomes ServerTime.Time plus 24 × 3600 × 1000 = 86,400,000.
            int time = ManagedSingleton<GuildInfoData>.Ins.GuildDB.enterCD;
            ManagedSingleton<GuildInfoData>.Ins.NextEnterTime = Singleton<ServerTime>.Ins.Time + time * 3600 * 1000;

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Leave_Ok);
            //清除掉帮派聊天频道里面的数据
            ManagedSingleton<ChatData>.Ins.ClearChannelData(ChatEnums.ChatChannelType.bangpai);
        }

        /// <summary>
        /// Kick errors 1 to 5 map to fixed tips. Any other value uses the fallback.
        /// </summary>
        private void OnGuildKickErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标id非法"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派活动中"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派副本时间内"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "踢人失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Removes the kicked member found by comparing ToLong values of the hero ids. When no
        /// record matches, the list is unchanged, and the tip and Guild_Kick_Ok still run.
        /// </summary>
        private void OnGuildKickOk(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            TipsUtils.OpenLangTips("请离成功");
            foreach (GuildMemberInfo memberInfo in ManagedSingleton<GuildInfoData>.Ins.GuildMemberList)
            {
                if (memberInfo.heroId.ToLong() == heroId.ToLong())
                {
                    ManagedSingleton<GuildInfoData>.Ins.GuildMemberList.Remove(memberInfo);
                    // Leaving the loop right after Remove keeps the enumeration from continuing
                    // over a collection that was just changed.
                    break;
                }
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Kick_Ok);
        }

        /// <summary>
        /// Resets guild state, fires Guild_Leave_Ok and clears guild chat. Unlike OnGuildLeaveOk,
        /// it neither closes windows nor sets NextEnterTime. The name is read from the stream, and
        /// the tip shown is the fixed text.
        /// </summary>
        private void OnGuildBeKickedOut(ByteBuf buf)
        {
            string name = SocketByteUtil.ReadString(buf);
            TipsUtils.OpenLangTips("您已被请出门派");
            ManagedSingleton<GuildInfoData>.Ins.OnLeaveGuild();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Leave_Ok);
            //清除掉帮派聊天频道里面的数据
            ManagedSingleton<ChatData>.Ins.ClearChannelData(ChatEnums.ChatChannelType.bangpai);
        }

        /// <summary>
        /// Announcement errors 1 to 3 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildAnnouncementEditErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("内容长度非法"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "修改公告失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildAnnouncementEditOk(ByteBuf buf)
        {
        }

        private void OnGuildAnnouncementChanged(ByteBuf buf)
        {
            string content = SocketByteUtil.ReadString(buf);
        }

        /// <summary>
        /// Same codes and tips as the announcement error, under a different fallback prefix.
        /// </summary>
        private void OnGuildDeclarationEditErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("内容长度非法"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "修改宣言失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildDeclarationEditOk(ByteBuf buf)
        {
        }

        /// <summary>
        /// Join-setting errors 1 to 4 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildJoinSetErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("方式非法"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("主线副本层数非法"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "入帮设置失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Stores the new join mode and join layer as raw ints, read in that order. No event is
        /// triggered here.
        /// </summary>
        private void OnGuildJoinSetOk(ByteBuf buf)
        {
            ManagedSingleton<GuildInfoData>.Ins.JoinMode = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<GuildInfoData>.Ins.JoinLayer = SocketByteUtil.ReadInt32(buf);
        }

        /// <summary>
        /// Appointment errors 1 to 6 map to fixed tips. Any other code uses the fallback.
        /// </summary>
        private void OnGuildAppointErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标id非法"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("职位非法"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("和当前职位一样"));
                    break;

                case 6:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("该职位没有空缺了"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "任命失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Finds the member by hero id, sets pos and keeps the name for the tip. When no member
        /// matches, name stays an empty string and the tip is formatted with it. The handler always
        /// ends by firing Guild_Leader_Change_Ok.
        /// </summary>
        private void OnGuildAppointOk(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            int position = SocketByteUtil.ReadInt32(buf);
            string name = "";
            foreach (GuildMemberInfo memberInfo in ManagedSingleton<GuildInfoData>.Ins.GuildMemberList)
            {
                if (memberInfo.heroId.ToLong() == heroId.ToLong())
                {
                    memberInfo.pos = position;
                    name = memberInfo.name;
                    break;
                }
            }

            // Position 2 gives the appointed-deputy tip. Every other value, including 0, gives the
            // removed-deputy tip.
            if (position == 2)
            {
                TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】被任命为副门主职位"), new object[]
                {
                    name
                }));
            }
            else
            {
                TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】被取消任命副门主职位"), new object[]
                {
                    name
                }));
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Leader_Change_Ok);
        }

        /// <summary>
        /// Updates the local player's own member record. The leading string is read only to step
        /// past it. Format with no arguments leaves text without placeholders as it is.
        /// MGuildMemberInfo must be set before this message arrives, since it is dereferenced with
        /// no check.
        /// </summary>
        private void OnGuildPositionChanged(ByteBuf buf)
        {
            string info = SocketByteUtil.ReadString(buf);
            int position = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.pos = position;
            if (position == 2)
            {
                TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("你已被任命为副门主")));
            } else {
                TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("你已被取消副门主职位")));
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Leader_Change_Ok);
        }

        /// <summary>
        /// Updates the matching member's pos whatever the value. Only position 2 posts a guild chat
        /// notice, and no event is fired.
        /// </summary>
        private void OnGuildMemberPositionChanged(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            int position = SocketByteUtil.ReadInt32(buf);
            string name = "";
            foreach (GuildMemberInfo memberInfo in ManagedSingleton<GuildInfoData>.Ins.GuildMemberList)
            {
                if (memberInfo.heroId.ToLong() == heroId.ToLong())
                {
                    name = memberInfo.name;
                    memberInfo.pos = position;
                    break;
                }
            }

            if (position == 2)
            {
                ChatResponser.addGuildChatTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】已被任命为副门主"), name));
            }
        }

        /// <summary>
        /// Leader-change errors 1 to 4 map to fixed tips. Any other code uses the fallback.
        /// </summary>
        private void OnGuildLeaderChangeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("目标id非法"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("副本时间内"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "任命失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Shows the new leader's name from the payload. Member records are changed by
        /// OnGuildLeaderChanged, not here.
        /// </summary>
        private void OnGuildLeaderChangeOk(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            string name = SocketByteUtil.ReadString(buf);
            TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】成为新门主"), new object[]
            {
                name
            }));
        }

        /// <summary>
        /// The current Leader record is demoted to pos 0 first. Then the member whose id matches
        /// becomes Leader with pos 1. If the same record is both, it ends at pos 1 because the
        /// promotion runs second. With no match, Leader keeps pointing at the demoted record. The
        /// tip appears only when the new leader is the local hero.
        /// </summary>
        private void OnGuildLeaderChanged(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            string name = SocketByteUtil.ReadString(buf);
            // Leader must be non-null here, since it is dereferenced with no check.
            ManagedSingleton<GuildInfoData>.Ins.Leader.pos = 0;
            if (heroId.ToLong() == GlobalModule.SelfData.HeroId.ToLong())
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("你已成为新门主"));
            }

            foreach (GuildMemberInfo memberInfo in ManagedSingleton<GuildInfoData>.Ins.GuildMemberList)
            {
                if (memberInfo.heroId.ToLong() == heroId.ToLong())
                {
                    ManagedSingleton<GuildInfoData>.Ins.Leader = memberInfo;
                    memberInfo.pos = 1;
                    break;
                }
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Leader_Change_Ok);
            ChatResponser.addGuildChatTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】成为新门主"), name));
        }

        /// <summary>
        /// Contribution errors 1 to 6 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildContributeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("捐献参数非法"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("消耗不足"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派资金达到上限"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派资源达到上限"));
                    break;

                case 6:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已经捐过献了"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "贡献失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// index picks the donation tier and level picks the GuildlevelDB row for the prize.
        /// DonateCost[index][1] is added to both the day total and the player's contribution cost,
        /// so with DonateCost[2][1] = 50 and index 2 both grow by 50. index must be within
        /// DonateCost.
        /// </summary>
        private void OnGuildContributeOk(ByteBuf buf)
        {
            int index = SocketByteUtil.ReadInt32(buf);
            int level = SocketByteUtil.ReadInt32(buf);

            ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionCount++;
            ManagedSingleton<GuildSigninData>.Ins.TotalDonateCount +=
                ManagedSingleton<GuildSigninData>.Ins.DonateCost[index][1];
            ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionCost +=
                ManagedSingleton<GuildSigninData>.Ins.DonateCost[index][1];
            ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.contributionIdx = index;

            // The prize comes from the row for the level sent in the message. Each key/value pair
            // becomes a CommonItemData for the prize window.
            Dictionary<int, int> dic = DB.Get<GuildlevelDB>(level).GetContributionPrize(index);
            List<CommonItemData> itemLst = new List<CommonItemData>();
            DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.Level);
            foreach (KeyValuePair<int, int> keyValuePair in dic)
            {
                itemLst.Add(new CommonItemData(keyValuePair.Key, keyValuePair.Value));
            }

            TipsUtils.OpenCommonPrizeWindow(Singleton<Lang>.Ins.Get("恭喜获得"), itemLst);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Contribute_Ok);
        }

        /// <summary>
        /// Replaces GuildCost with the server value and fires Guild_Cost_Change.
        /// </summary>
        private void OnGuildHeroContributeUpdate(ByteBuf buf)
        {
            ManagedSingleton<GuildInfoData>.Ins.GuildCost = SocketByteUtil.ReadInt32(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Cost_Change);
        }

        /// <summary>
        /// Sets guild money, then raises the local level while money reaches the current row's
        /// levelUpGuildMoney, and money is not deducted. With level 3 at threshold 1000, level 4 at
        /// 3000 and money 2500, the level becomes 4 and 2500 &lt; 3000 stops the loop. No event
        /// fires.
        /// </summary>
        private void OnGuildMoneyAndResourcecountUpdate(ByteBuf buf)
        {
            ManagedSingleton<GuildInfoData>.Ins.Money = SocketByteUtil.ReadInt64(buf);
            GuildlevelDB gdb = DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.Level);
            while (gdb != null && ManagedSingleton<GuildInfoData>.Ins.Money >= gdb.levelUpGuildMoney)
            {
                ManagedSingleton<GuildInfoData>.Ins.Level++;

                gdb = DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.Level);
                // When the next row is missing, the level steps back and gdb stays null, which
                // ends the loop. Level therefore never points past the last row. A missing
                // starting row skips the loop entirely.
                if (gdb == null)
                {
                    //保证level等于gdb的id
                    ManagedSingleton<GuildInfoData>.Ins.Level--;
                }
            }
        }

        /// <summary>
        /// On this error the payload is a long that becomes NextEnterTime.
        /// </summary>
        private void OnGuildGetInfoErr(ByteBuf buf)
        {
            ManagedSingleton<GuildInfoData>.Ins.NextEnterTime = SocketByteUtil.ReadInt64(buf);
        }

        /// <summary>
        /// InfoGet is set before the cost and event, so listeners of Guild_Cost_Change see it
        /// already true.
        /// </summary>
        private void OnGuildGetInfoOk(ByteBuf buf)
        {
            ManagedSingleton<GuildInfoData>.Ins.InfoGet = true;
            ManagedSingleton<GuildInfoData>.Ins.GuildCost = SocketByteUtil.ReadInt32(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Cost_Change);
        }

        /// <summary>
        /// Level-upgrade errors 1 to 5 map to fixed tips. Any other code uses the fallback.
        /// </summary>
        private void OnGuildLevelUpgradeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("钱不够"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已经达到最大等级了"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派副本时间内"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "升级帮派等级失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildLevelUpgradeOk(ByteBuf buf)
        {
            int level = SocketByteUtil.ReadInt32(buf);
        }

        private void OnGuildLevelChanged(ByteBuf buf)
        {
            int level = SocketByteUtil.ReadInt32(buf);
        }

        /// <summary>
        /// Shop-upgrade errors 1 to 5 map to fixed tips. Code 3 and code 4 are in the reverse order
        /// of the level-upgrade error.
        /// </summary>
        private void OnGuildShopUpgradeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已经达到最大等级了"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("钱不够"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派等级不够"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "商店升级失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildShopUpgradeOk(ByteBuf buf)
        {
            int level = SocketByteUtil.ReadInt32(buf);
        }

        private void OnGuildShopLevelChange(ByteBuf buf)
        {
            int level = SocketByteUtil.ReadInt32(buf);
        }

        /// <summary>
        /// Dissolve errors 1 to 5 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildDissolveErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有权限"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("成员太多了"));
                    break;

                case 4:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派活动时间内不能解散"));
                    break;

                case 5:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("帮派副本时间内"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "解散帮派失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        private void OnGuildDissolveOk(ByteBuf buf)
        {
        }

        private void OnGuildDissolveWarn(ByteBuf buf)
        {
            int stayDay = SocketByteUtil.ReadInt32(buf);
        }

        /// <summary>
        /// Impeach errors 1 and 2 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildImpeachErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("离线天数不够"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "弹劾帮主失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Stores the impeachment time from a long. No event is fired for the initiator here.
        /// </summary>
        private void OnGuildImpeachOk(ByteBuf buf)
        {
            ManagedSingleton<GuildInfoData>.Ins.ImpeachTime = SocketByteUtil.ReadInt64(buf);
        }

        /// <summary>
        /// The hero id is decoded to step past it. The name and time are stored before
        /// Guild_Impeach_Ok fires.
        /// </summary>
        private void OnGuildImpeachBroadcast(ByteBuf buf)
        {
            HeroId heroId = new HeroId();
            heroId.Decode(buf);
            ManagedSingleton<GuildInfoData>.Ins.ImpeachName = SocketByteUtil.ReadString(buf);
            ManagedSingleton<GuildInfoData>.Ins.ImpeachTime = SocketByteUtil.ReadInt64(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Impeach_Ok);
        }

        /// <summary>
        /// Reads the old leader id and name, the new leader id and name, then a third name. The
        /// whole member list is walked without a break. The new id gets pos 1 and the old id gets
        /// pos 0, and both checks run on every record, so if the two ids were equal that record
        /// would end at 0.
        /// </summary>
        private void OnGuildImpeached(ByteBuf buf)
        {
            HeroId oldId = new HeroId();
            oldId.Decode(buf);
            string oldName = SocketByteUtil.ReadString(buf);
            HeroId newId = new HeroId();
            newId.Decode(buf);
            string newName = SocketByteUtil.ReadString(buf);
            string teamName = SocketByteUtil.ReadString(buf);
            foreach (GuildMemberInfo memberInfo in ManagedSingleton<GuildInfoData>.Ins.GuildMemberList)
            {
                if (memberInfo.heroId.ToLong() == newId.ToLong())
                {
                    memberInfo.pos = 1;
                }

                if (memberInfo.heroId.ToLong() == oldId.ToLong())
                {
                    memberInfo.pos = 0;
                }
            }
            // The third string read fills {0}, the old name {1} and the new name {2}.
            ChatResponser.addGuildChatTips(string.Format(Singleton<Lang>.Ins.Get("【{0}】已成功弹劾【{1}】， 【{2}】成为新门主"),
                teamName, oldName, newName));
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Impeached_Ok);
        }

        /// <summary>
        /// No payload is read. Resetting ImpeachTime to 0 comes before Guild_Impeached_Fail so
        /// listeners see it cleared.
        /// </summary>
        private void OnGuildImpeachFail(ByteBuf buf)
        {
            ManagedSingleton<GuildInfoData>.Ins.ImpeachTime = 0;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Impeached_Fail);
        }

        /// <summary>
        /// Draw errors 1 and 2 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildRandomErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("次数用完了"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "抽签失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Each draw bumps LotteryCount, saves the previous result as curResult and stores the new
        /// one. LotteryResultCopy is replaced by curResult when it is -1, or when curResult is not
        /// -1 and is no higher than the copy. Only then is the old box list snapshotted. So the
        /// copy tracks the lowest earlier result and the clone holds its boxes, apart from a call
        /// that finds the list null.
        /// </summary>
        private void OnGuildRandomOk(ByteBuf buf)
        {
            ManagedSingleton<GuildLotteryData>.Ins.LotteryCount++;
            bool isClone = false;
            int curResult = ManagedSingleton<GuildLotteryData>.Ins.LotteryResult;
            ManagedSingleton<GuildLotteryData>.Ins.LotteryResult = SocketByteUtil.ReadInt32(buf); //本次抽取结果
            if (ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy == -1)
            {
                isClone = true;
                ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy = curResult;
            }
            else if (curResult != -1)
            {
                // Example: the copy is 5 and the previous result was 3. 3 ≤ 5, so the copy becomes
                // 3 and the boxes from that draw are cloned. Had the previous result been 8,
                // neither would change.
                if (curResult <= ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy)
                {
                    isClone = true;
                    ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy = curResult;
                }
            }

            // A null list is only created. Nothing is cloned on that call, even when isClone is
            // true.
            if (ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult == null)
            {
                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult = new List<int>();
            }
            else
            {
                if (isClone)
                {
                    ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult = new List<int>(ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult);
                }

                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Clear();
            }

            // Box results have no count prefix here, unlike OnGuildGetOk. Ints are read until the
            // buffer is empty.
            while (buf.ReadableCount > 0)
            {
                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Add(SocketByteUtil.ReadInt32(buf));
            }

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Lottery_Ok);
        }

        /// <summary>
        /// Prize-claim errors 1 to 3 map to fixed tips. Any other code uses the fallback.
        /// </summary>
        private void OnGuildRandomPrizeGetErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有奖励可领取"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("次数用完了"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "抽签奖励领取失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// The amount arrives as a long and is shown as a single CommonItemData(1, money).
        /// LotteryPrizeGet updates the lottery data before Guild_Lottery_Prize_Get_Ok fires.
        /// </summary>
        private void OnGuildRandomPrizeGetOk(ByteBuf buf)
        {
            long money = SocketByteUtil.ReadInt64(buf);
            List<CommonItemData> list = new List<CommonItemData>() { new CommonItemData(1, money) };
            TipsUtils.OpenCommonPrizeWindow(Singleton<Lang>.Ins.Get("恭喜获得"), list);
            ManagedSingleton<GuildLotteryData>.Ins.LotteryPrizeGet();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Lottery_Prize_Get_Ok);
        }

        /// <summary>
        /// Sign-in errors 1 and 2 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildSignInErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("已经签到"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "签到失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// The server's level sets signInLv and selects the GuildlevelDB row whose sign-in prize is
        /// shown. The member and daily counts each go up by one. A row must exist for that level,
        /// since gdb2 is dereferenced with no check.
        /// </summary>
        private void OnGuildSignInOk(ByteBuf buf)
        {
            int level = SocketByteUtil.ReadInt32(buf);//level代表当前等级

            ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInLv = level;
            ManagedSingleton<GuildInfoData>.Ins.MGuildMemberInfo.signInCount++;
            ManagedSingleton<GuildSigninData>.Ins.TodaySignCount ++;

            GuildlevelDB gdb2 = DB.Get<GuildlevelDB>(level);
            List<CommonItemData> itemLst = new List<CommonItemData>();
            foreach (KeyValuePair<int, int> keyValuePair in gdb2.SIGN_IN_PRIZE_CurrencyStruct1)
            {
                itemLst.Add(new CommonItemData(keyValuePair.Key, keyValuePair.Value));
            }
            //打开奖励窗口
            TipsUtils.OpenCommonPrizeWindow(Singleton<Lang>.Ins.Get("恭喜获得"), itemLst);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_SignIn_Ok);
        }

        /// <summary>
        /// Drink errors 1 and 2 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildDrinkErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("次数用完了"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "喝酒失败未知错误ID", errorCode)),
                        errorCode));
                    break;
            }
        }

        /// <summary>
        /// Increments DrinkCount, then sets wine slots from index 0 upward, each from an int and a
        /// long, until the buffer is empty. There is no count and no bool here, so the two-value
        /// SetGuildWineArr form is used. Three pairs set slots 0, 1 and 2.
        /// </summary>
        private void OnGuildDrinkOk(ByteBuf buf)
        {
            ManagedSingleton<GuildWineData>.Ins.DrinkCount += 1;
            
            int i = 0;
            while (buf.ReadableCount > 0)
            {
                ManagedSingleton<GuildWineData>.Ins.SetGuildWineArr(i, SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt64(buf));
                i++;
            }
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Drink_Ok);
        }

        /// <summary>
        /// Lock errors 1 to 3 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildDrinkLockErr(ByteBuf buf)
        {
            int errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("锁定的属性下标非法"));
                    break;

                case 3:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("不能锁定所有属性"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "属性锁定/取消失败未知错误ID", errorCode)),
                        errorCode));
                    break;
            }
        }

        /// <summary>
        /// index must be a valid position in GuildWineArr. The event passes null and then the
        /// index, so listeners can refresh that one slot.
        /// </summary>
        private void OnGuildDrinkLockOk(ByteBuf buf)
        {
            int index = SocketByteUtil.ReadInt32(buf);
            bool locked = SocketByteUtil.ReadBool(buf);
            ManagedSingleton<GuildWineData>.Ins.GuildWineArr[index].locked = locked;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Drink_Lock_Ok, null, index);
        }

        /// <summary>
        /// Totem errors 1 and 2 map to fixed tips. Other codes use the fallback.
        /// </summary>
        private void OnGuildTotemModifyErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("没有帮派"));
                    break;

                case 2:
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("图腾非法"));
                    break;

                default:
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get(string.Format("{0}[{1}]", "图腾修改失败未知错误ID", code)),
                        code));
                    break;
            }
        }

        /// <summary>
        /// Stores the new totem id before Guild_Totem_Modify_Ok fires.
        /// </summary>
        private void OnGuildTotemModifyOk(ByteBuf buf)
        {
            int totemID = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<GuildInfoData>.Ins.TotemID = totemID;
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Totem_Modify_Ok);
        }

        /// <summary>
        /// Three ints, the pet id, level and a count, go to SetPetListValue. This writes the
        /// GuildGuardianData singleton directly rather than through GuildGuardianModule.Data.
        /// </summary>
        private void OnGuildToPetUpOk(ByteBuf buf)
        {
            int petid = SocketByteUtil.ReadInt32(buf);
            int lv = SocketByteUtil.ReadInt32(buf);
            int reqNum = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<GuildGuardianData>.Ins.SetPetListValue(petid, lv, reqNum);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.GUILD_PET_UPGRADE_OK);
        }

        /// <summary>
        /// No per-code mapping: the raw code is formatted into the tip. GUILD_PET_UPGRADE_ERR fires
        /// after the tip.
        /// </summary>
        private void OnGuildToPetUpErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            TipsUtils.OpenTips(string.Format(
                Singleton<Lang>.Ins.Get("守护兽升级失败:{0}"), code));

            Singleton<EventModule>.Ins.TriggerEvent(EventId.GUILD_PET_UPGRADE_ERR);
        }

        /// <summary>
        /// Three ints, the pet id, level and a time value, go to SetPetListTrainValue before
        /// GUILD_PET_TRAIN_OK fires.
        /// </summary>
        private void OnGuildToPetTrainOK(ByteBuf buf)
        {
            int petid = SocketByteUtil.ReadInt32(buf);
            int lv = SocketByteUtil.ReadInt32(buf);
            int resstime = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<GuildGuardianData>.Ins.SetPetListTrainValue(petid, lv, resstime);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.GUILD_PET_TRAIN_OK);
        }

        /// <summary>
        /// Same shape as the upgrade error. The raw code goes into the tip, then
        /// GUILD_PET_TRAIN_ERR fires.
        /// </summary>
        private void OnGuildToPetTrainErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            TipsUtils.OpenTips(string.Format(
                Singleton<Lang>.Ins.Get("守护兽训练失败:{0}"), code));

            Singleton<EventModule>.Ins.TriggerEvent(EventId.GUILD_PET_TRAIN_ERR);
        }
    }
}
