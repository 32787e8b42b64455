/*
 * Decodes Rune module replies. OnInit maps each reply opcode to a handler. Success handlers write
 * into RuneData and raise rune events, while error handlers show a tip with the numeric code. The
 * get-all reply fills Layer and the rune levels and then marks the module initialized.
 */
using AOT;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RuneResponser : BaseResponser
    {
        public override int ModId
        {
            get { return (int)ModuleId.Rune; }
        }

        protected override void OnInit()
        {
            handlers.Add((int)RuneOpcode.getAllOk, OnRuneGetOk);
            handlers.Add((int)RuneOpcode.upgradeErr, OnRuneUpgradeErr);
            handlers.Add((int)RuneOpcode.upgradeOk, OnRuneUpgradeOk);
            handlers.Add((int)RuneOpcode.allUpgradeErr, OnRuneAllUpgradeErr);
            handlers.Add((int)RuneOpcode.allUpgradeOk, OnRuneAllUpgradeOk);
            handlers.Add((int)RuneOpcode.qualityUpgradeErr, OnRuneQualityUpgradeErr);
            handlers.Add((int)RuneOpcode.qualityUpgradeOk, OnRuneQualityUpgradeOk);
        }

        protected override void OnInitPriority()
        {

        }

        private void OnRuneGetOk(ByteBuf buf)
        {
            // Layer is read and set before any level, because SetRuneLevel compares against it.
            // The rest of the buffer is (id, level) pairs of 32-bit ints, read until nothing is
            // left.
            ManagedSingleton<RuneData>.Ins.Layer = buf.ReadInt32();
            while (buf.ReadableCount > 0)
            {
                ManagedSingleton<RuneData>.Ins.SetRuneLevel(buf.ReadInt32(), buf.ReadInt32());
            }
            EventModule.Ins.TriggerEvent(EventId.Rune_Info_Get_Ok, null);
            // Rune_Info_Get_Ok fires before RuneModule initializes, and the module-initialized
            // dynamic event comes last.
            ManagedSingleton<RuneModule>.Ins.OnInitialize();
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, (int)FunctionType.Rune), null);
        }

        private void OnRuneUpgradeErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            switch (code)
            {
                // Codes 1 to 4 have their own tips, and any other code gets the generic one; every
                // tip also shows the code.
                case 1: TipsUtils.ServerErrorCodeOpenTips("id非法", code); break;
                case 2: TipsUtils.ServerErrorCodeOpenTips("消耗不足", code); break;
                case 3: TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", code); break;
                case 4: TipsUtils.ServerErrorCodeOpenTips("未激活", code); break;
                default: TipsUtils.ServerErrorCodeOpenTips("符印升级失败未知错误ID", code); break;
            }
        }

        private void OnRuneUpgradeOk(ByteBuf buf)
        {
            int id = buf.ReadInt32();
            int level = buf.ReadInt32();
            // On a failed roll the level stays as it was and only Rune_Upgrade_Fail fires. Both
            // events carry the rune id.
            bool isSucc = buf.ReadBool();
            if (isSucc)
            {
                ManagedSingleton<RuneData>.Ins.SetRuneLevel(id, level);
                EventModule.Ins.TriggerEvent(EventId.Rune_Upgrade_Succ, null, id);
            }
            else
            {
                EventModule.Ins.TriggerEvent(EventId.Rune_Upgrade_Fail, null, id);
            }
        }

        private void OnRuneAllUpgradeErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            if (code == 1)
            {
                TipsUtils.ServerErrorCodeOpenTips("没有可升级的", code);
            }
            else
            {
                TipsUtils.ServerErrorCodeOpenTips("符印升级全部失败未知错误ID", code);
            }
        }

        private void OnRuneAllUpgradeOk(ByteBuf buf)
        {
            // Each record is four 32-bit ints: id, level, attempt count and success count, read
            // until the buffer is empty. The event fires once, after all records.
            while (buf.ReadableCount > 0)
            {
                int id = buf.ReadInt32();
                int level = buf.ReadInt32();
                int upgradeCount = buf.ReadInt32();
                int succCount = buf.ReadInt32();
                ManagedSingleton<RuneData>.Ins.SetRuneLevel(id, level);
                ManagedSingleton<RuneData>.Ins.SetRuneAllUpgradeCache(id, upgradeCount, succCount);
            }
            EventModule.Ins.TriggerEvent(EventId.Rune_All_Upgrade_Ok, null);
        }

        private void OnRuneQualityUpgradeErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            switch (code)
            {
                case 1: TipsUtils.ServerErrorCodeOpenTips("没有全部升级到满级",code); break;
                case 2: TipsUtils.ServerErrorCodeOpenTips("已经到达品质",code); break;
                default: TipsUtils.ServerErrorCodeOpenTips("符印升品质失败未知错误ID",code); break;
            }
        }

        private void OnRuneQualityUpgradeOk(ByteBuf buf)
        {
            // The new quality becomes RuneData's Layer before Rune_Quality_Upgrade_Ok fires, so
            // listeners see the updated layer.
            int quality = buf.ReadInt32();
            ManagedSingleton<RuneData>.Ins.RuneQualityUpgrade(quality);
            EventModule.Ins.TriggerEvent(EventId.Rune_Quality_Upgrade_Ok, null);
        }
    }
}
