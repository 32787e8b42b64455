/*
 * Decodes module 79 server replies; OnInit maps each sub-id to a handler. Error handlers read one
 * Int32 code and show a tip chosen by it. Success handlers write into GuildPracticeData or guild
 * member info and raise events for the UI. Every buffer is read strictly in field order, so each
 * handler's sequence of reads must match the server layout.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using AOT;
    using HotUpdate.Event;
    using HotUpdate.Socket;
    using Proto;

    public class GuildPracticeResoponer : BaseResponser
    {
        public override int ModId => 79;

        protected override void OnInit()
        {
            // By handler: 0 and 1 are the error and success replies for member hurt records, 5 and
            // 6 the same for section prizes, 2 is the enter error, 3 the end of a room run and 4 a
            // hurt update.
            handlers.Add(5, this.OnGuildTrainRoomSectionPrizeGetErr);
            handlers.Add(6, this.OnGuildTrainRoomSectionPrizeGetOk);
            handlers.Add(2, this.OnTrainRoomEnterErr);
            handlers.Add(3, this.OnTrainRoomEnd);
            handlers.Add(4, this.OnTrainRoomHurtUpdate);
            handlers.Add(0, this.OnGuildTrainRoomMembersHurtGetErr);
            handlers.Add(1, this.OnGuildTrainRoomMembersHurtGetOk);
        }

        protected override void OnInitPriority()
        {
            base.OnInitPriority();
            RegisterProtoPriority(3, 2);
        }

        private void OnGuildTrainRoomMembersHurtGetErr(ByteBuf buf)
        {
            int res = SocketByteUtil.ReadInt32(buf);

            // Code 1 gets its own tip text; any other code falls back to the generic guild error
            // text.
            if (res == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有加入帮派", res);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("帮派通用错误码未知错误", res);
            }
        }

        private void OnGuildTrainRoomMembersHurtGetOk(ByteBuf buf)
        {
            // A count-prefixed list of hurt records comes first. The rest of the buffer has no
            // count and is read as profile plus BigInt pairs until it is empty.
            int recordCount = SocketByteUtil.ReadInt32(buf);

            for (int i = 0; i < recordCount; i++)
            {
                var record = MessageUtils.DeSerialize<GuildTrainRoomRecordProto>(buf);

                ManagedSingleton<GuildPracticeData>.Ins.SetPracticeHurtRecord(record);
            }

            // 角色伤害信息
            while (buf.ReadableCount > 0)
            {
                HeroProfileProto proto = MessageUtils.DeSerialize<HeroProfileProto>(buf);

                HeroId heroId = new HeroId();
                heroId.Decode(proto.Id);

                BigInt trainRoomWeeklyHurt = BigInt.Decode(buf);

                // Members not found in GuildInfoData are skipped, but their fields have already
                // been read, so the buffer stays aligned for the next pair.
                GuildMemberInfo memberInfo = ManagedSingleton<GuildInfoData>.Ins.GetMemberData(heroId);

                if (memberInfo != null)
                {
                    memberInfo.trainRoomWeeklyHurt = trainRoomWeeklyHurt.Clone();
                }
            }

            // 加完成派发更新事件
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Practice_Members_Hurt_Rank_Update, null);
        }

        private void OnGuildTrainRoomSectionPrizeGetErr(ByteBuf buf)
        {
            int res = SocketByteUtil.ReadInt32(buf);

            // Codes 1 to 5 each map to their own tip; any other code gets the generic guild error.
            if (res == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有帮派", res);
            }
            else if (res == 2)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有可领取的奖励", res);
            }
            else if (res == 3)
            {
                TipsUtils.ServerErrorCodeOpenTips("已经领过奖励的", res);
            }
            else if (res == 4)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有使用过练功房", res);
            }
            else if (res == 5)
            {
                TipsUtils.ServerErrorCodeOpenTips("档位错误", res);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("帮派通用错误码未知错误", res);
            }
        }

        private void OnGuildTrainRoomSectionPrizeGetOk(ByteBuf buf)
        {
            // The body is a bare run of Int32 levels read until the buffer is empty. Each level is
            // marked claimed and raises its own event before one combined prize window opens.
            List<int> levelList = new List<int>(100);

            while (buf.ReadableCount > 0)
            {
                int level = SocketByteUtil.ReadInt32(buf);
                levelList.Add(level);
                ManagedSingleton<GuildPracticeData>.Ins.SetStagePrizeStatus(level);

                Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Practice_Section_Prize_Get_Ok, null, level);
            }

            // The window sums the prizes of every level in this reply, so a reply carrying levels
            // 1 and 3 opens one window with both totals.
            List<CommonItemData> totalItemProtoList = ManagedSingleton<GuildPracticeData>.Ins.GetTotalReceivedPrizes(levelList);

            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, totalItemProtoList);
        }

        private void OnTrainRoomEnterErr(ByteBuf buf)
        {
            int res = SocketByteUtil.ReadInt32(buf);

            // Codes 102 and 104 get module-specific tips; every other code goes to the shared
            // dungeon error tips.
            if (res == 102)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有出战角色", res);
            }
            else if (res == 104)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有加入帮派", res);
            }
            else
            {
                TipsUtils.DungeonErrTips(res);
            }
        }

        private void OnTrainRoomEnd(ByteBuf buf)
        {
            // Three BigInts arrive in the order best, section best, current, and are passed to
            // UpdatePracticeData in the reverse order.
            BigInt bestHurt = BigInt.Decode(buf);
            BigInt sectionBestHurt = BigInt.Decode(buf);
            BigInt hurt = BigInt.Decode(buf);

            ManagedSingleton<GuildPracticeData>.Ins.UpdatePracticeData(hurt, sectionBestHurt, bestHurt);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Practice_Scene_End);
        }


        private void OnTrainRoomHurtUpdate(ByteBuf buf)
        {
            // Mid-run updates carry only the current hurt and use the one-argument
            // UpdatePracticeData overload.
            BigInt hurt = BigInt.Decode(buf);
            ManagedSingleton<GuildPracticeData>.Ins.UpdatePracticeData(hurt);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Guild_Practice_Hurt_Update);
        }
    }
}
