/*
 * Decodes module 58 server replies for the hire system and routes each one into HireData, the
 * reward popup and the event bus. OnInit maps reply sub-ids to handlers: 0 is the full info reply,
 * and the remaining ids come in error and success pairs for each action. Success handlers read
 * fields in a fixed order, update HireData, then trigger the events that HDManager nodes and the
 * UI register for. Error handlers read one code and show a tip.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class HireResponser : BaseResponser
    {
        public override int ModId => 58;

        protected override void OnInit()
        {
            handlers.Add(0, OnHireInfoGetOk);
            handlers.Add(1, OnHireSetErr);
            handlers.Add(2, OnHireSetOk);
            handlers.Add(3, OnHireCancelErr);
            handlers.Add(4, OnHireCancelOk);
            handlers.Add(5, OnHireUpgradeErr);
            handlers.Add(6, OnHireUpgradeOk);
            handlers.Add(7, OnHirePrizeGetErr);
            handlers.Add(8, OnHirePrizeGetOk);
            handlers.Add(9, OnHirePrizeGetAllErr);
            handlers.Add(10, OnHirePrizeGetAllOk);
            handlers.Add(11, OnHireTreasureOpenErr);
            handlers.Add(12, OnHireTreasureOpenOk);
        }

        protected override void OnInitPriority()
        {
        }

        //获取派遣信息回包
        private void OnHireInfoGetOk(ByteBuf buf)
        {
            // Three totals come first, then cell records repeat until the buffer is empty. Each
            // record holds an id, a level and a prizeTime, then a hired flag followed by an actor
            // id only when the flag is set, then a flag followed by the three stored amounts only
            // when that flag is set. Any part that is absent defaults to 0.
            ManagedSingleton<HireData>.Ins.Level = buf.ReadInt32();
            ManagedSingleton<HireData>.Ins.Exp = buf.ReadInt32();
            ManagedSingleton<HireData>.Ins.TreasureExp = buf.ReadInt32();
            while (buf.ReadableCount > 0)
            {
                int id = buf.ReadInt32();
                int hireLevel = buf.ReadInt32();
                long prizeTime = buf.ReadInt64();

                bool hire = buf.ReadBool();
                int actorId = 0;
                if (hire)
                    actorId = buf.ReadInt32();

                bool has = buf.ReadBool();
                int ownedExp = 0;
                int ownedTreasureExp = 0;
                long ownedEnergy = 0;
                if (has)
                {
                    ownedExp = buf.ReadInt32();
                    ownedTreasureExp = buf.ReadInt32();
                    ownedEnergy = buf.ReadInt64();
                }

                ManagedSingleton<HireData>.Ins.SetHireInfo(id, hireLevel, prizeTime, hire, actorId, ownedExp,
                    ownedTreasureExp, ownedEnergy);
            }

            // The event is raised after every cell is set, so nodes registered for it re-check
            // against complete data; only then is the module notified.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Info_Get_Ok);
            ManagedSingleton<HireModule>.Ins.OnInitialize();
        }

        private void OnHireSetErr(ByteBuf buf)
        {
            // Each error handler reads a single int code and shows the matching message; codes
            // outside the listed ones get a generic message.
            int err = buf.ReadInt32();
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("演员id非法或未激活", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("未开启", err);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("已经派遣了", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("派遣失败未知错误ID", err);
                    break;
            }
        }

        private void OnHireSetOk(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            int actorId = buf.ReadInt32();
            long prizeTime = buf.ReadInt64();

            int ownedExp = buf.ReadInt32();
            int ownedTreasureExp = buf.ReadInt32();
            long ownedEnergy = buf.ReadInt64();
            ManagedSingleton<HireData>.Ins.HireSetActor(id, actorId, prizeTime, ownedExp, ownedTreasureExp,
                ownedEnergy);

            // HireData is updated before these events fire, so listeners already see the new
            // actor.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Set_Ok, null, id);
            // This dynamic event, keyed by the cell id, matches the one that cell's node
            // registered in HireData.RegisterHD.
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.HireActorEventKey, id));
        }

        private void OnHireCancelOk(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            long prizeTime = buf.ReadInt64();

            int ownedExp = buf.ReadInt32();
            int ownedTreasureExp = buf.ReadInt32();
            long ownedEnergy = buf.ReadInt64();
            ManagedSingleton<HireData>.Ins.HireCancel(id, prizeTime, ownedExp, ownedTreasureExp,
                ownedEnergy);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Cancel_Ok, null, id);
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.HireCancelEventKey, id));
        }

        private void OnHireCancelErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未开启", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("未派遣", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("取消派遣失败未知错误ID", err);
                    break;
            }
        }

        private void OnHireUpgradeErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不够", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("已经是最高等级", err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("条件不足", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("派遣升级失败未知错误ID", err);
                    break;
            }
        }

        private void OnHireUpgradeOk(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            int level = buf.ReadInt32();
            long prizeTime = buf.ReadInt64();

            int ownedExp = buf.ReadInt32();
            int ownedTreasureExp = buf.ReadInt32();
            long ownedEnergy = buf.ReadInt64();
            ManagedSingleton<HireData>.Ins.HireUpgrade(id, level, prizeTime, ownedExp, ownedTreasureExp,
                ownedEnergy);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Upgrade_Ok, null, id);
        }

        private void OnHirePrizeGetErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("未开启", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("奖励未满", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("派遣升级失败未知错误ID", err);
                    break;
            }
        }

        private void OnHirePrizeGetOk(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            int level = buf.ReadInt32();
            int exp = buf.ReadInt32();
            int treasureExp = buf.ReadInt32();
            long prizeTime = buf.ReadInt64();
            long ownedEnergy = buf.ReadInt64();

            List<CommonItemData> rewards = new List<CommonItemData>();
            // Gained exp is rebuilt from the old Level and Exp still held in HireData, so this
            // must run before HirePrizeGet overwrites them. For each level crossed, it adds the
            // next level's exp minus the exp already held, then adds the exp held at the new
            // level. For example, old level 2 with 30 exp, new level 4 with 10 exp, level 3 exp
            // 100 and level 4 exp 150 give 70 + 150 + 10 = 230.
            long addExp = 0;
            long curExp = ManagedSingleton<HireData>.Ins.Exp;
            var startLevel = ManagedSingleton<HireData>.Ins.Level;
            for (int i = startLevel; i < level; i++)
            {
                addExp += DB.Get<HireLevelDB>(i + 1).exp - curExp;
                curExp = 0;
            }

            addExp += exp - curExp;
            rewards.Add(new CommonItemData(104, addExp));
            // Treasure exp gained is the new total minus the held total, which is also read before
            // the update.
            rewards.Add(new CommonItemData(105, treasureExp - ManagedSingleton<HireData>.Ins.TreasureExp));
            var t = ManagedSingleton<HireData>.Ins.GetHireInfo(id);
            // The energy entry is added only for a known cell, using that cell's energyType.
            if (t != null)
            {
                rewards.Add(new CommonItemData(t.db.energyType, ownedEnergy));
            }

            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, rewards);

            ManagedSingleton<HireData>.Ins.HirePrizeGet(id, level, exp, treasureExp);
            // prizeTime is set after HirePrizeGet, giving the cell a new starting point for reward
            // extrapolation.
            ManagedSingleton<HireData>.Ins.SetHirePrizeTime(id, prizeTime);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Prize_Get_Ok, null, id);
        }

        private void OnHirePrizeGetAllErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            if (err == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有奖励可领取", err);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("领取派遣奖励失败未知错误ID", err);
            }
        }

        private void OnHirePrizeGetAllOk(ByteBuf buf)
        {
            int level = buf.ReadInt32();
            int exp = buf.ReadInt32();
            int treasureExp = buf.ReadInt32();
            // Unlike the single-cell claim, the gained amounts here come straight from the server.
            int addExp = buf.ReadInt32();
            int addTreasureExp = buf.ReadInt32();
            var p = MessageUtils.DeSerialize<PrizeProto>(buf);

            List<CommonItemData> rewards = new List<CommonItemData>
            {
                new CommonItemData(104, addExp),
                new CommonItemData(105, addTreasureExp)
            };
            rewards.AddRange(CommonUtil.GetPrizeItemData(p));
            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, rewards);

            // Per-cell prize times follow the prize proto in the buffer, and they are applied
            // before HirePrizeAllGet zeroes every cell's stored rewards.
            int num = buf.ReadInt32();
            for (int i = 0; i < num; i++)
            {
                int id = buf.ReadInt32();
                long prizeTime = buf.ReadInt64();
                ManagedSingleton<HireData>.Ins.SetHirePrizeTime(id, prizeTime);
            }

            ManagedSingleton<HireData>.Ins.HirePrizeAllGet(level, exp, treasureExp);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Prize_All_Get_Ok, null, p);
        }

        private void OnHireTreasureOpenErr(ByteBuf buf)
        {
            int err = buf.ReadInt32();
            if (err == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("经验不足", err);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("开宝箱失败未知错误ID", err);
            }
        }

        private void OnHireTreasureOpenOk(ByteBuf buf)
        {
            var p = MessageUtils.DeSerialize<PrizeProto>(buf);
            // Treasure exp is cut to the remainder above the current level cost before the popup
            // opens and the event fires.
            ManagedSingleton<HireData>.Ins.HireTreasureExpReset();

            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, CommonUtil.GetPrizeItemData(p));
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Hire_Treasure_Open_Ok, null, p);
        }
    }
}
