/*
 * Applies server replies for module 70 to GodProtectAbsData and shows error tips. OnInit maps each
 * reply number to a handler, in success and error pairs. OnInfoGetOk loads the full snapshot, then
 * triggers God_Protect_Info_Get and the module's OnInitialize; the other success handlers read
 * their fields in wire order and call one setter each. Error handlers read one int32 code and show
 * a tip only for the codes they list. Several handlers reset the camera when the GodProtectCall
 * auxiliary camera is running.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class GodProtectResponser : BaseResponser
    {
        public override int ModId => 70;

        protected override void OnInit()
        {
            base.OnInit();
            // These are reply numbers and do not match the request sub-ids one to one; for
            // example, OnOpenOk is 2 while OpenGodProtect sends 1.
            handlers.Add(0, OnInfoGetOk);
            handlers.Add(2, OnOpenOk);
            handlers.Add(1, OnOpenErr);
            handlers.Add(4, OnTogetherOk);
            handlers.Add(3, OnTogetherErr);
            handlers.Add(6, OnReleaseTogetherOk);
            handlers.Add(5, OnReleaseTogetherErr);
            handlers.Add(8, OnUpgradeOk);
            handlers.Add(7, OnUpgradeErr);
            handlers.Add(10, OnRelicUpgradeOk);
            handlers.Add(9, OnRelicUpgradeErr);
            handlers.Add(14, OnCultivateOk);
            handlers.Add(13, OnCultivateErr);
            handlers.Add(12, OnCultivateLockOk);
            handlers.Add(11, OnCultivateLockErr);
            handlers.Add(15, OnEnergyChange);
            handlers.Add(17, OnCallOk);
            handlers.Add(16, OnCallError);
        }

        private void OnInfoGetOk(ByteBuf buf)
        {
            var proto = MessageUtils.DeSerialize<GodProtectDatasProtoClient>(buf);
            for (int i = 0; i < proto.Data.Count; i++)
            {
                var item = proto.Data[i];
                // Guardian ids come from list position: entry i, counted from 0, is id i + 1, so
                // the server list must be ordered by id starting at 1.
                var info = ManagedSingleton<GodProtectAbsData>.Ins.SetLevel(i + 1, item.Level);
                if (item.CultivateAttr != null)
                {
                    if (item.CultivateAttr.Count > 0)
                    {
                        for (int j = 0; j < item.CultivateAttr.Count; j++)
                        {
                            var cultivateAttrInfo = item.CultivateAttr[j];
                            // These writes go straight to GodProtectInfo rather than
                            // GodProtectAbsData.SetAttr, so the bulk load shows no high-quality
                            // tips. The lock states and relic levels below likewise fire no
                            // per-change events.
                            info.SetAttr(cultivateAttrInfo.Position, cultivateAttrInfo.Type, new BigInt(cultivateAttrInfo.Value));
                        }
                    }
                }

                // Lock flags are decoded from the bytes of CultivateLockStatus, and flag j becomes
                // position j, starting at 0.
                var lockStateList = BitUtil.GetByteStatus(item.CultivateLockStatus.ToByteArray());
                for (int j = 0; j < lockStateList.Length; j++)
                {
                    info.SetCultivateLockState(j, lockStateList[j]);
                }

                for (int j = 0; j < item.RelicLevel.Count; j++)
                {
                    // Relic positions are 1-based here, so entry 0 sets position 1.
                    info.SetRelicLevel(j + 1, item.RelicLevel[j]);
                }
            }

            for (int i = 0; i < proto.TeamData.Count; i++)
            {
                var item = proto.TeamData[i];
                // The list index is used as the team id. SetTogether runs first and SetEnergy
                // second, so this message's energy and StartTime are always written, even when the
                // together id was unchanged.
                ManagedSingleton<GodProtectAbsData>.Ins.SetTogether(i, item.Together, item.Energy);
                ManagedSingleton<GodProtectAbsData>.Ins.SetEnergy(i, item.Energy, item.StartTime);
            }

            // Fires only after every guardian and team has been applied, so listeners such as the
            // HD nodes see the full snapshot.
            EventModule.Ins.TriggerEvent(EventId.God_Protect_Info_Get);
            ManagedSingleton<GodProtectModule>.Ins.OnInitialize();
        }

        private void OnOpenOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            // Goes through SetLevel, which fires the level change event and lifts relics to 1 if
            // the guardian is active at the new level.
            ManagedSingleton<GodProtectAbsData>.Ins.SetLevel(id, 1);
        }

        private void OnOpenErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1: // id非法
                    TipsUtils.ServerErrorCodeOpenTips("type非法", code);
                    break;
                case 2: // 任务未达标，无法唤醒
                    TipsUtils.ServerErrorCodeOpenTips("任务未达标，无法唤醒", code);
                    break;
            }
        }

        private void OnTogetherOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            var team = SocketByteUtil.ReadInt32(buf);
            // Read order is id, team, energy, while SetTogether below takes the team first.
            var energy = SocketByteUtil.ReadInt32(buf);

            // 试训等级排行榜的神佑技能摄像机表现使用Main摄像机，需要恢复状态
            if (CameraManager.Ins.RunningAuxiliaryCamera((int)CameraControlType.GodProtectCall))
            {
                CameraManager.Ins.Reset();
            }

            ManagedSingleton<GodProtectAbsData>.Ins.SetTogether(team, id, energy);
        }

        private void OnTogetherErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1: // id非法
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2: // 神佑未开启(或者未唤醒)
                    TipsUtils.ServerErrorCodeOpenTips("神佑未开启", code);
                    break;
                case 3: // 已同行
                    TipsUtils.ServerErrorCodeOpenTips("已同行", code);
                    break;
                case 4: // 队伍id非法
                    TipsUtils.ServerErrorCodeOpenTips("队伍id非法", code);
                    break;
            }
        }

        private void OnReleaseTogetherOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            var team = SocketByteUtil.ReadInt32(buf);

            // 试训等级排行榜的神佑技能摄像机表现使用Main摄像机，需要恢复状态
            if (CameraManager.Ins.RunningAuxiliaryCamera((int)CameraControlType.GodProtectCall))
            {
                CameraManager.Ins.Reset();
            }

            // Guardian id 0 and energy 0 clear the pairing. Because SetTogether acts only on a
            // changed id, a team already at 0 is left untouched and no event fires.
            ManagedSingleton<GodProtectAbsData>.Ins.SetTogether(team, 0, 0);
        }

        private void OnReleaseTogetherErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1: // id非法
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2: // 神佑未唤醒
                    TipsUtils.ServerErrorCodeOpenTips("神佑未开启", code);
                    break;
                case 3: // 没同行
                    TipsUtils.ServerErrorCodeOpenTips("未同行", code);
                    break;
                case 4: // 队伍id非法
                    TipsUtils.ServerErrorCodeOpenTips("队伍id非法", code);
                    break;
            }
        }

        private void OnUpgradeOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            var level = SocketByteUtil.ReadInt32(buf);
            // The server's level replaces the local one, and SetLevel fires its event only if the
            // level differs.
            ManagedSingleton<GodProtectAbsData>.Ins.SetLevel(id, level);
        }

        private void OnUpgradeErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1: // id非法
                    TipsUtils.ServerErrorCodeOpenTips("type非法", code);
                    break;
                case 2: // 神佑未开启
                    TipsUtils.ServerErrorCodeOpenTips("神佑未开启", code);
                    break;
                case 3: // 最大等级了
                    TipsUtils.ServerErrorCodeOpenTips("最大等级了", code);
                    break;
                case 4: // 道具不足
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
            }
        }
        private void OnRelicUpgradeOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            var level = SocketByteUtil.ReadInt32(buf);
            var position = SocketByteUtil.ReadInt32(buf);
            var isUpgrade = SocketByteUtil.ReadBool(buf);
            // All four fields are read, but only a true flag applies the new level.
            if (isUpgrade)
                ManagedSingleton<GodProtectAbsData>.Ins.SetRelicLevel(id, position, level);
        }

        private void OnRelicUpgradeErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1: // id非法
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2: // 神佑未开启
                    TipsUtils.ServerErrorCodeOpenTips("神佑未开启", code);
                    break;
                case 3: // 最大等级了
                    TipsUtils.ServerErrorCodeOpenTips("最大等级了", code);
                    break;
                case 4: // 道具不足
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
            }
        }

        private void OnCultivateOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            // Reads 16-byte records (int32 position, int32 type, int64 value) until the buffer is
            // empty, so 32 readable bytes after the id give two attributes. Each record goes
            // through SetAttr, so each one can show the high-quality tip.
            while (buf.ReadableCount > 0)
            {
                var pos = SocketByteUtil.ReadInt32(buf);
                var type = SocketByteUtil.ReadInt32(buf);
                var value = SocketByteUtil.ReadInt64(buf);
                ManagedSingleton<GodProtectAbsData>.Ins.SetAttr(id, pos, type, new BigInt(value));
            }
            // Fired once after all records, not once per attribute.
            EventModule.Ins.TriggerEvent(EventId.God_Protect_Cultivate_Data_Change, null, id);
        }

        private void OnCultivateErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1: // id非法
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2: // 神佑未开启
                    TipsUtils.ServerErrorCodeOpenTips("神佑未开启", code);
                    break;
                case 3: // 没有位置可以修炼了
                    TipsUtils.ServerErrorCodeOpenTips("没有位置可以修炼了", code);
                    break;
                case 4: // 道具不足
                    TipsUtils.ServerErrorCodeOpenTips("道具不足", code);
                    break;
            }
        }

        private void OnCultivateLockOk(ByteBuf buf)
        {
            var id = SocketByteUtil.ReadInt32(buf);
            var position = SocketByteUtil.ReadInt32(buf);
            var state = SocketByteUtil.ReadBool(buf);
            // SetCultivateLockState fires its event only when the stored state actually changes.
            ManagedSingleton<GodProtectAbsData>.Ins.SetCultivateLockState(id, position, state);
        }

        private void OnCultivateLockErr(ByteBuf buf)
        {
            var code = SocketByteUtil.ReadInt32(buf);
            switch (code)
            {
                case 1: // id非法
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2: // 神佑未开启
                    TipsUtils.ServerErrorCodeOpenTips("神佑未开启", code);
                    break;
            }
        }

        private void OnEnergyChange(ByteBuf buf)
        {
            var teamId = SocketByteUtil.ReadInt32(buf);
            var energy = SocketByteUtil.ReadInt32(buf);
            // The start time is an int64, unlike the two int32 fields before it.
            var startTime = SocketByteUtil.ReadInt64(buf);
            ManagedSingleton<GodProtectAbsData>.Ins.SetEnergy(teamId, energy, startTime);
        }

        private void OnCallOk(ByteBuf buf)
        {
            var team = SocketByteUtil.ReadInt32(buf);
            // Energy is zeroed directly on the team record, so unlike SetEnergy no
            // God_Protect_Energy_Change event fires and StartTime is kept.
            ManagedSingleton<GodProtectAbsData>.Ins.GetTeamInfo(team).Energy = 0;
        }

        private void OnCallError(ByteBuf buf)
        {
            // 镜头还原
            if (CameraManager.Ins.RunningAuxiliaryCamera((int)CameraControlType.GodProtectCall))
            {
                // UseCallGodProtect started this camera before sending the request, so a refused
                // call puts it back before the tip is shown.
                CameraManager.Ins.Reset();
            }

            var code = SocketByteUtil.ReadInt32(buf);
            // Codes other than 1 to 4 show no tip.
            switch (code)
            {
                case 1: // 队伍非法
                    TipsUtils.ServerErrorCodeOpenTips("队伍非法", code);
                    break;
                case 2: // 神佑未同行
                    TipsUtils.ServerErrorCodeOpenTips("神佑未同行", code);
                    break;
                case 3: // 能量不足
                    TipsUtils.ServerErrorCodeOpenTips("能量不足", code);
                    break;
                case 4: // 释放中
                    TipsUtils.ServerErrorCodeOpenTips("释放中", code);
                    break;
            }
        }
    }
}
