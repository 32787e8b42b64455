/*
 * Handles the talent module's server replies, each registered in OnInit against a Response id.
 * Success replies read their int32 fields in a fixed order, write them into TalentData, then raise
 * talent events. Error replies read one int32 code and show a tip for it. The point-change,
 * upgrade-success and reset-success replies are also given the WORLD receive priority.
 */
#region Model

using HotUpdate.Event;
using HotUpdate.Socket;
using AOT;

namespace HotUpdate.Play
{
    public partial class TalentResponser : BaseResponser
    {
        public override int ModId => (int)ServerModuleId.Talent;

        protected override void OnInit()
        {
            handlers.Add((int)Response.GetAllOk, OnGetAllOk);
            handlers.Add((int)Response.UpgradeErr, OnUpgradeErr);
            handlers.Add((int)Response.LevelUpgradeOk, OnLevelUpgradeOk);
            handlers.Add((int)Response.ResetErr, OnTalentResetErr);
            handlers.Add((int)Response.ResetOk, OnTalentResetOk);
            handlers.Add((int)Response.PointChange, OnPointChange);
        }

        protected override void OnInitPriority()
        {
            RegisterProtoPriority((int)Response.PointChange, (int)RecvPriority.WORLD);
            RegisterProtoPriority((int)Response.LevelUpgradeOk, (int)RecvPriority.WORLD);
            RegisterProtoPriority((int)Response.ResetOk, (int)RecvPriority.WORLD);
        }

        private void OnGetAllOk(ByteBuf buf)
        {
            ManagedSingleton<TalentData>.Ins.SetTalentPoint(buf.ReadInt32());
            // After the point total, the body is pairs of int32 (type, level) until the buffer is
            // empty. For example, points 7 followed by 3,2,5,1 sets type 3 to level 2 and type 5
            // to level 1.
            while (buf.ReadableCount > 0)
            {
                var type = buf.ReadInt32();
                var level = buf.ReadInt32();
                ManagedSingleton<TalentData>.Ins.SetTalentInfo(type, level);
            }
            // Talent_Get_Ok is raised only after all levels have been applied, so each talent's HD
            // node, which is registered to it, sees the complete state.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Talent_Get_Ok);
            ManagedSingleton<TalentModule>.Ins.OnInitialize();
        }

        /// <summary>
        /// 天赋升级失败
        /// </summary>
        private void OnUpgradeErr(ByteBuf buf)
        {
            var errid = buf.ReadInt32();
            // Codes 2 and 4 show the same text, and any other code falls through to the generic
            // message with the id.
            if (errid == 1)
                TipsUtils.ServerErrorCodeOpenTips("group非法", errid);
            else if (errid == 2)
                TipsUtils.ServerErrorCodeOpenTips("当前天赋点不足，无法升级", errid);
            else if (errid == 3)
                TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", errid);
            else if (errid == 4)
                TipsUtils.ServerErrorCodeOpenTips("当前天赋点不足，无法升级", errid);
            else
                TipsUtils.ServerErrorCodeOpenTips("升级失败未知错误id=", errid);
        }
        /// <summary>
        /// 天赋升级成功
        /// </summary>
        private void OnLevelUpgradeOk(ByteBuf buf)
        {
            // The fields are read in this order: type, level, then the new point total.
            var type = buf.ReadInt32();
            var level = buf.ReadInt32();
            // Points are set before the level, so Talent_Point_Change listeners run against the
            // old level. TalentUpgrade then refreshes the changed talent and the talents that
            // depend on it.
            ManagedSingleton<TalentData>.Ins.SetTalentPoint(buf.ReadInt32());
            ManagedSingleton<TalentData>.Ins.TalentUpgrade(type, level);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Talent_Level_Upgrade, null, type);
        }

        /// <summary>
        /// 天赋重置成功
        /// </summary>
        private void OnTalentResetOk(ByteBuf buf)
        {
            // Levels are reset before the new point total is applied, so the Talent_Point_Change
            // raised inside SetTalentPoint sees the reset tree.
            ManagedSingleton<TalentData>.Ins.ResetTalent();
            ManagedSingleton<TalentData>.Ins.SetTalentPoint(buf.ReadInt32());
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Talent_Reset_Ok);
            TipsUtils.OpenTips(Lang.Ins.Get("已成功重置了该职业的所有天赋"));
        }

        /// <summary>
        /// 天赋重置失败
        /// </summary>
        private void OnTalentResetErr(ByteBuf buf)
        {
            var errid = buf.ReadInt32();
            if (errid == 1)
                TipsUtils.ServerErrorCodeOpenTips("消耗不足", errid);
            else if (errid == 2)
                TipsUtils.ServerErrorCodeOpenTips("无天赋可重置", errid);
            else
                TipsUtils.ServerErrorCodeOpenTips("重置失败未知错误id=", errid);
        }

        private void OnPointChange(ByteBuf buf)
        {
            // The body is a single int32, the new point total.
            ManagedSingleton<TalentData>.Ins.SetTalentPoint(buf.ReadInt32());
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Talent_Point_Change);
        }
    }
}
#endregion
