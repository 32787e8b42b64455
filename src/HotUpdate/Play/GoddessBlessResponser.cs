/*
 * Handles the server's goddess-bless replies and applies them to GoddessBlessData, then raises
 * events that the red-dot nodes and views listen to. The full-state reply can hold any number of
 * records, while the open reply carries exactly one. Error replies map the server's codes to tip
 * messages.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GoddessBlessResponser : BaseResponser
    {
        public override int ModId => (int)GoddessBlessModType.Goddess;

        protected override void OnInit()
        {
            base.OnInit();
            handlers.Add((int)GoddessBlessResponseAid.GetAll, OnGetAll);
            handlers.Add((int)GoddessBlessResponseAid.OpenErr, OnOpenErr);
            handlers.Add((int)GoddessBlessResponseAid.OpenOk, OnOpenOk);
            handlers.Add((int) GoddessBlessResponseAid.EndTimeCloseOk, OnEndTimeCloseOk);
        }

        void OnGetAll(ByteBuf buf)
        {
            var infos = ManagedSingleton<GoddessBlessData>.Ins.GetAllInfo();
            // A null or empty dictionary marks the first full load, which is the only time the
            // red-dot nodes get registered.
            bool inited = infos == null;
            if (!inited)
                inited = infos.Count <= 0;
            // Each record is an int32 type, an int32 level, an int64 end time and an int32 exp,
            // which is 20 bytes. Reading continues until the buffer is drained, so an empty buffer
            // updates nothing.
            while (buf.ReadableCount > 0)
            {
                var type = buf.ReadInt32();
                var level = buf.ReadInt32();
                var endTime = buf.ReadInt64();
                var exp = buf.ReadInt32();
                ManagedSingleton<GoddessBlessData>.Ins.UpdateInfo(type, level, endTime, exp);
            }

            // -1 tells the data to activate Center only if every other type is now opened.
            ManagedSingleton<GoddessBlessData>.Ins.OpenCenter(-1);
            ManagedSingleton<GoddessBlessData>.Ins.SettedAllInfo(inited);
            ManagedSingleton<GoddessBlessModule>.Ins.OnInitialize();
            
            Singleton<EventModule>.Ins.TriggerEvent(EventId.GoddessBless_GetInfoOk);
        }

        void OnOpenErr(ByteBuf buf)
        {
            var errCode = buf.ReadInt32();
            // Codes 1 to 4 have their own messages, and any other code falls back to a generic
            // message followed by the number.
            switch (errCode)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("女娲祝福中", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("买过了", errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("不是首次开启", errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", errCode);
                    break;
            }
        }

        void OnOpenOk(ByteBuf buf)
        {
            var type = buf.ReadInt32();
            var level = buf.ReadInt32();
            var endTime = buf.ReadInt64();
            var exp = buf.ReadInt32();
            
            ManagedSingleton<GoddessBlessData>.Ins.UpdateInfo(type, level, endTime, exp);
            // Center activates only when the unlocked type is Center itself.
            ManagedSingleton<GoddessBlessData>.Ins.OpenCenter(type);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.GoddessBless_Open, null, type);
        }

        void OnEndTimeCloseOk(ByteBuf buf)
        {
            var type = buf.ReadInt32();
            
            // Only a Center close changes state, but the close event is raised for every type.
            ManagedSingleton<GoddessBlessData>.Ins.CloseCenter(type);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.GoddessBless_Close, null, type);
        }
    }
}
