/*
 * Decodes server replies for conquest module 83 and either applies them to ConquerData or shows
 * tips. OnInit maps each reply sub-id to a handler: most requests have a success and an error
 * handler, plus a generic error (0), a full data snapshot (1), the record list (10), a boss reward
 * update (13) and relation changes (16). Success handlers pass the buffer to ConquerData, which
 * consumes the rest of it, and fire EventModule events for the UI. Error handlers read one int32
 * code and map known codes to tips.
 */
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class ConquerResponser : BaseResponser
    {
        public override int ModId
        {
            get
            {
                return 83;
            }
        }

        /// <summary>
        /// Keys are reply sub-ids and differ from the request sub-ids in ConquerRequester. For
        /// example, Fight is sent as 4, while FightOK and FightErr are registered as 9 and 8.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add(1, OnGetInfo);
            handlers.Add(3, OnRecommendOk);
            handlers.Add(2, OnRecommendErr);
            handlers.Add(5, BuyEnergyOK);
            handlers.Add(4, BuyEnergyErr);
            handlers.Add(7, GetTargeBossOK);
            handlers.Add(6, GetTargeBossErr);
            handlers.Add(9, FightOK);
            handlers.Add(8, FightErr);
            handlers.Add(12, GetPrizeOK);
            handlers.Add(11, GetPrizeErr);
            handlers.Add(10, CheckRecordOK);
            handlers.Add(15, PardonCourtierOK);
            handlers.Add(14, PardonCourtierErr);
            handlers.Add(16, RelationChange);
            handlers.Add(0, OnTipErr);
            handlers.Add(13, GetPrize_Got);
        }

        /// <summary>
        /// Reads the snapshot in wire order: three int32 counters, the count-prefixed recommend
        /// list, and a boss flag. If the flag is set, the boss profile, online time and reward
        /// follow, and the retainer list comes last. Each read advances the buffer, so the order
        /// must match the server. When the flag is false, no boss fields are read and Boss is left
        /// as it was. ConquerModule is initialized only after all data is in place, just before
        /// Conquer_Get_AllData fires.
        /// </summary>
        private void OnGetInfo(ByteBuf buf)
        {
            int energer     = SocketByteUtil.ReadInt32(buf);
            int buyCount    = SocketByteUtil.ReadInt32(buf);
            int refreshCount    = SocketByteUtil.ReadInt32(buf);
            ConquerData.Ins.Energy           = energer;
            ConquerData.Ins.HasBuyCount      = buyCount;
            ConquerData.Ins.FreeRefreshCount = refreshCount;
            ConquerData.Ins.RecommendInit(buf);
            bool hasBoss = SocketByteUtil.ReadBool(buf);
            if (hasBoss)
            {
                ConquerData.Ins.BossInfo(buf);
                ConquerData.Ins.Boss.online = SocketByteUtil.ReadInt64(buf);
                PrizeProto Proto = MessageUtils.DeSerialize<PrizeProto>(buf);
                ConquerData.Ins.Boss.hisPrize = CommonUtil.GetPrizeItemData(Proto, false);
            }

            ConquerData.Ins.doorMatInit(buf);
            ManagedSingleton<ConquerModule>.Ins.OnInitialize();
            EventModule.Ins.TriggerEvent(EventId.Conquer_Get_AllData);
        }

        private void OnRecommendOk(ByteBuf buf)
        {
            ConquerData.Ins.GetRecommendData(buf);
        }

        /// <summary>
        /// Codes other than 1 and 2 produce no tip.
        /// </summary>
        private void OnRecommendErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("在挑战中", code);
                    break;
            }
        }

        /// <summary>
        /// The reply carries the new total purchase count, and energy rises by the difference from
        /// the stored count. For example, with HasBuyCount 2 and a reply of 3, Energy grows by 1
        /// and HasBuyCount becomes 3.
        /// </summary>
        private void BuyEnergyOK(ByteBuf buf)
        {
            int count     = SocketByteUtil.ReadInt32(buf);
            ConquerData.Ins.Energy      += count - ConquerData.Ins.HasBuyCount;
            ConquerData.Ins.HasBuyCount =  count;
            EventModule.Ins.TriggerEvent(EventId.Conquer_Buy_Energy);
        }

        private void BuyEnergyErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("次数已经用完", code);
                    break;
            }
        }

        /// <summary>
        /// Each boss profile left in the buffer is sent as its own Conquer_GetTarge_Boss event with
        /// the boss as argument. A final event without an argument follows, and the error handler
        /// fires the same bare event, so listeners receive it on both paths.
        /// </summary>
        private void GetTargeBossOK(ByteBuf buf) //查看宗门
        {
            while (buf.ReadableCount > 0)
            {
                HeroProfileProto proto   = MessageUtils.DeSerialize<HeroProfileProto>(buf);
                HeroId heroId            = new HeroId();
                heroId.Decode(proto.Id);
                ConquerInfo boss = new ConquerInfo(heroId);
                boss.name   = proto.Name.ToStringUtf8();
                boss.hot    = new BigInt(proto.Power);
                boss.headId = proto.HeadID;
                boss.FramId = proto.FrameID;
                boss.titleId = proto.TitleID;
                boss.VipLv  = proto.VipLevel;
                boss.level  = proto.Level;
                boss.guildName = proto.GuildName.ToStringUtf8();
                boss.WearId = proto.WearTitle;
                EventModule.Ins.TriggerEvent(EventId.Conquer_GetTarge_Boss, arg1: boss);
            }

            EventModule.Ins.TriggerEvent(EventId.Conquer_GetTarge_Boss);
        }

        private void GetTargeBossErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            if (code == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("宗主不存在", code);
            }

            EventModule.Ins.TriggerEvent(EventId.Conquer_GetTarge_Boss);
        }

        /// <summary>
        /// The int64 is stored as the challenge start time, and one energy is deducted locally
        /// before the dungeon-entry event fires.
        /// </summary>
        private void FightOK(ByteBuf buf)
        {
            long time = SocketByteUtil.ReadInt64(buf);
            ConquerData.Ins.StartTimer = time;
            ConquerData.Ins.Energy--;
            EventModule.Ins.TriggerEvent(EventId.Conquer_Enter_Fuben);
        }

        /// <summary>
        /// Codes 103, 104, 106 and 108 also show a localized tip after the server error tip; codes
        /// outside 101 to 110 go to the shared dungeon error tips.
        /// </summary>
        private void FightErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 101:
                    TipsUtils.ServerErrorCodeOpenTips("在挑战中", code);
                    break;
                case 102:
                    TipsUtils.ServerErrorCodeOpenTips("目标不在推荐列表中", code);
                    break;
                case 103:
                    TipsUtils.ServerErrorCodeOpenTips("目标正在挑战中", code);
                    TipsUtils.OpenTips(Lang.Ins.Get("目标正在挑战中"));
                    break;
                case 104:
                    TipsUtils.ServerErrorCodeOpenTips("保护期内", code);
                    TipsUtils.OpenTips(Lang.Ins.Get("该玩家当前处于保护阶段，无法征服"));
                    break;
                case 105:
                    TipsUtils.ServerErrorCodeOpenTips("目标宗主已变更", code);
                    break;
                case 106:
                    TipsUtils.ServerErrorCodeOpenTips("属臣数量上限", code);
                    TipsUtils.OpenTips(Lang.Ins.Get("属臣数量上限"));
                    break;
                case 107:
                    TipsUtils.ServerErrorCodeOpenTips("不是别人的属臣", code);
                    break;
                case 108:
                    TipsUtils.ServerErrorCodeOpenTips("对方未开启系统", code);
                    TipsUtils.OpenTips(Lang.Ins.Get("对方未开启征服系统，请稍后再试"));
                    break;
                case 109:
                    TipsUtils.ServerErrorCodeOpenTips("目标来源错误", code);
                    break;
                case 110:
                    TipsUtils.ServerErrorCodeOpenTips("攻击类型错误", code);
                    break;
                default:
                    TipsUtils.DungeonErrTips(code);
                    break;
            }
        }


        private void CheckRecordOK(ByteBuf buf)
        {
            ConquerData.Ins.GetRecordList(buf);
            EventModule.Ins.TriggerEvent(EventId.Conquer_Check_Record);
        }

        private void GetPrizeOK(ByteBuf buf)
        {
            ConquerData.Ins.GetPrizeOk(buf);
        }

        private void GetPrizeErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不是你的属臣", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有可领的奖励", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("目标数据不存在", code);
                    break;
            }
        }

        /// <summary>
        /// Reuses ConquerData.Liberate, which removes the retainer whose id is in the reply.
        /// </summary>
        private void PardonCourtierOK(ByteBuf buf)
        {
            ConquerData.Ins.Liberate(buf);
        }

        /// <summary>
        /// Code 3 shows only a localized tip, without passing the server error code.
        /// </summary>
        private void PardonCourtierErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("不是你的属臣", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("需要领完奖励", code);
                    break;
                case 3:
                    TipsUtils.OpenTips(Lang.Ins.Get("该玩家与其他玩家战斗中，请稍后再试"));
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("正在战斗中", code);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("目标数据不存在", code);
                    break;
            }
        }

        /// <summary>
        /// The int32 selects the kind of change, and the rest of the buffer is a profile read by
        /// the matching ConquerData method. Type 0 goes to BossNull, which drops either the boss or
        /// a retainer with that id. Type 1 adds a retainer with status true. Type 2 replaces Boss
        /// with the profile in the reply.
        /// </summary>
        private void RelationChange(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            switch (type)
            {
                case 0:
                    TipsUtils.OpenTips("反抗成功");
                    ConquerData.Ins.BossNull(buf);
                    break;
                case 1:
                    TipsUtils.OpenTips("收属臣成功");
                    ConquerData.Ins.AddDoorMat(buf);
                    EventModule.Ins.TriggerEvent(EventId.Conquer_Get_Doormat);
                    break;
                case 2:
                    TipsUtils.OpenTips("被收为属臣");
                    ConquerData.Ins.BossInfo(buf);
                    EventModule.Ins.TriggerEvent(EventId.Conquer_Get_Boss);
                    break;
            }
        }

        private void OnTipErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            TipsUtils.ServerErrorCodeOpenTips("征服系统暂不可用", code);
        }

        /// <summary>
        /// Expects Boss to be set, since the decoded reward is written straight onto Boss.hisPrize.
        /// </summary>
        public void GetPrize_Got(ByteBuf buf)
        {
            PrizeProto proto = MessageUtils.DeSerialize<PrizeProto>(buf);
            ConquerData.Ins.Boss.hisPrize = CommonUtil.GetPrizeItemData(proto, false);
            EventModule.Ins.TriggerEvent(EventId.Conquer_Boss_Prize);
        }
    }
}
