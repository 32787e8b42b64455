/*
 * Handles server replies for the god-protect dungeon module. OnInit caches the shared god-protect
 * info object and maps each reply type to its handler. The info reply refreshes that object's
 * fields and its per-index damage table, then raises the dungeon-loaded event and initializes the
 * dungeon module. The start broadcast stores a new maximum damage and raises the battle-end event.
 * Error replies show one tip per known code.
 */
using AOT;
using Proto;
using System.Runtime.CompilerServices;
using HotUpdate.UI;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class GodProtectDungeonResponser : BaseResponser
    {
        /// <summary>
        /// Filled in OnInit, and every state-writing handler writes into this shared instance, so
        /// the handlers rely on OnInit having run first.
        /// </summary>
        GodProtectDungeonInfo info;
        public override int ModId { get { return (int)ProtoIDDungeon.Ptoto_GodProtectDungeonId; } }
        protected override void OnInit()
        {
            info = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<GodProtectDungeonInfo>((int)DungeonType.GodProtect);

            handlers.Add((int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonGetOk, DungeonGetOk);
            handlers.Add((int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonGetErr, DungeonGetErr);
            // The start broadcast goes to OnDungeonEnd, which reads it as the battle result.
            handlers.Add((int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonStartBroadcast, OnDungeonEnd);
            handlers.Add((int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonSweepErr, DungeonSweepErr);
            handlers.Add((int)ProtoTypeGodProtectDungeon.Proto_AgainstHeavenDungeonSweepOk, DungeonSweepOk);
        }

        protected void DungeonGetOk(ByteBuf buf)
        {
            // C# evaluates arguments left to right, so the fields come off the buffer in wire
            // order: one 64-bit value, then two 32-bit values.
            info.Set(SocketByteUtil.ReadInt64(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
            // Cleared first because Add throws on a repeated key, which would happen if entries
            // from an earlier reply were still in the table.
            info.HurtDict.Clear();
            // The rest of the message is index/damage pairs up to the end of the buffer. If
            // nothing remains, the table stays empty.
            while (buf.ReadableCount > 0)
            {
                int index = SocketByteUtil.ReadInt32(buf);
                BigInt hurt = BigInt.Decode(buf);
                info.HurtDict.Add(index, hurt);
            }
            // Raised only after the data is filled, so listeners see the new values.
            Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.DungeonGetEventKey, (int)DungeonType.GodProtect));
            ManagedSingleton<GodProtectDungeonModule>.Ins.OnInitialize();
        }

        protected void DungeonGetErr(ByteBuf buf)
        {
            var errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                case 104:
                    TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errorCode);
                    break;
                case 105:
                    TipsUtils.ServerErrorCodeOpenTips("请先上阵古神", errorCode);
                    break;
                case 106:
                    TipsUtils.ServerErrorCodeOpenTips("禁止出战演员职业", errorCode);
                    break;
                case 107:
                    TipsUtils.ServerErrorCodeOpenTips("禁止出战五行属性演员", errorCode);
                    break;
                // Any code not listed above falls back to the shared dungeon error tip.
                default:
                    TipsUtils.DungeonErrTips(errorCode);
                    break;
            }

        }

        protected void OnDungeonEnd(ByteBuf buf)
        {
            // The leading 64-bit value becomes the event argument. The decoded damage is handed to
            // SetMaxHuit.
            long index = SocketByteUtil.ReadInt64(buf);
            info.SetMaxHuit(BigInt.Decode(buf));
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Battle_End, null, index);
        }

        protected void DungeonSweepErr(ByteBuf buf)
        {
            var errorCode = SocketByteUtil.ReadInt32(buf);
            switch (errorCode)
            {
                // Codes 105 and 106 mean different things here than in DungeonGetErr, so the two
                // tables can't be merged.
                case 101:
                    TipsUtils.ServerErrorCodeOpenTips("没有挑战过", errorCode);
                    break;
                case 102:
                    TipsUtils.ServerErrorCodeOpenTips("没有挑战次数", errorCode);
                    break;
                case 103:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不足", errorCode);
                    break;
                case 104:
                    TipsUtils.ServerErrorCodeOpenTips("达到最大挑战次数", errorCode);
                    break;
                case 105:
                    TipsUtils.ServerErrorCodeOpenTips("背包已满", errorCode);
                    break;
                case 106:
                    TipsUtils.ServerErrorCodeOpenTips("无权限", errorCode);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errorCode);
                    break;
            }
        }
        protected void DungeonSweepOk(ByteBuf buf)
        {
            // The payload isn't read. Only the success event is raised.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Sweep_Ok);
        }
    }
}
