/*
 * Decodes the server messages of module 51, the summon system, into CallData state and events.
 * OnInit maps sub-ids 0 to 6 to handlers, and each handler reads its fields from the ByteBuf in
 * the exact order the server writes them, so any skipped field still has to be read. Successful
 * summons fill the item cache and then raise Call_Ok, which the draw window waits for before it
 * unlocks skipping. Config, upgrade and progress messages update CallData and raise their own
 * events.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class CallResponser : BaseResponser
    {
        public override int ModId => 51;

        protected override void OnInit()
        {
            handlers.Add(0, OnCallGetOk);
            handlers.Add(1, OnCallErr);
            handlers.Add(2, OnCallOk);
            handlers.Add(3, OnGetPetCallConfig);
            handlers.Add(4, OnCallUpgradeErr);
            handlers.Add(5, OnCallUpgradeOk);
            handlers.Add(6, OnCallProgressChange);
        }

        protected override void OnInitPriority()
        {
            RegisterProtoPriority(2, 2);
        }

        void OnCallGetOk(ByteBuf buf)
        {
            // The buffer holds back-to-back records until it is empty. In each record, only the
            // first map value is kept as limit, and the rest are read just to stay aligned; for
            // example, mapCount 3 reads three ints and keeps the first, while mapCount 0 leaves
            // limit at 0.
            while (buf.ReadableCount > 0)
            {
                int type = SocketByteUtil.ReadInt32(buf);
                int level = SocketByteUtil.ReadInt32(buf);
                int progress = SocketByteUtil.ReadInt32(buf);
                int mapCount = SocketByteUtil.ReadInt32(buf);
                int limit = 0;
                for (int i = 0; i < mapCount; i++)
                {
                    if (i == 0)
                    {
                        limit = SocketByteUtil.ReadInt32(buf);
                        continue;
                    }

                    SocketByteUtil.ReadInt32(buf);
                }

                ManagedSingleton<CallData>.Ins.CrateCallClientData(type, level, progress, limit);
            }
        }

        void OnGetPetCallConfig(ByteBuf buf)
        {
            CallClientsProto res = MessageUtils.DeSerialize<CallClientsProto>(buf); 
            List<CallClientProto> list = new List<CallClientProto>();
            for (int i = 0, len = res.Call.Count; i < len; i++)
            {
                list.Add(res.Call[i]);
            }
            // Sorts the entries by ascending Id before they are stored.
            list.Sort((a, b) => a.Id - b.Id);
            ManagedSingleton<CallData>.Ins.SetClientData(list);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Call_Hot_Change_Data, null, null);
            // The module is initialized only after the data is stored and the change event has
            // fired.
            ManagedSingleton<CallModule>.Ins.OnInitialize();
        }

        //加祈愿失败(请求失败包)
        void OnCallErr(ByteBuf buf)
        {
            // Codes 1 to 5 each get their own tip text, and any other code falls back to the
            // generic unknown-error tip.
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("数量非法", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("未开放", err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("消耗不够", err);
                    break;
                case 5:
                    TipsUtils.ServerErrorCodeOpenTips("背包空间不够", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("古神召唤失败未知错误ID", err);
                    break;
            }

        }

        //加祈愿成功
        void OnCallOk(ByteBuf buf)
        {
            // The wire order is: type, item count, then an int id plus an ItemProto per item, then
            // the progress map, then a flag followed by two optional ints.
            int type = SocketByteUtil.ReadInt32(buf);
            List<ItemProto> list = new List<ItemProto>();
            //获得道具数量
            int itemCount = SocketByteUtil.ReadInt32(buf);
            for (int i = 0; i < itemCount; i++)
            {
                 int itemId = SocketByteUtil.ReadInt32(buf);
                 ItemProto item = MessageUtils.DeSerialize<ItemProto>(buf);
                 list.Add(item);
                
                 // 转盘是否赠送
                 if (type == 6)
                 {
                     // Type 6 raises one free-chest event per item, carrying that item's id.
                     Singleton<EventModule>.Ins.TriggerEvent(EventId.Encounter_FreeChestStart, null, itemId);
                 }
            }

            // The cache is replaced before Call_Ok fires, so the listeners read the new items.
            ManagedSingleton<CallData>.Ins.SetCallItemCache(list);
            int progressMapCount = SocketByteUtil.ReadInt32(buf);
            int limit = 0;
            int repeatCount = 0;
            int additionDimondCount = 0;
            
            for (int i = 0; i < progressMapCount; i++)
            {
                if (i == 0)
                {
                    limit = SocketByteUtil.ReadInt32(buf);
                    continue;
                }

                SocketByteUtil.ReadInt32(buf);
            }

            //保底进度
            ManagedSingleton<CallData>.Ins.UpdateCallClientDataPromise(type, limit);
            
            // The two ints that follow are only present on the wire when this flag is true.
            if (SocketByteUtil.ReadBool(buf))
            {
                //重复道具数量
                repeatCount = SocketByteUtil.ReadInt32(buf);
                //额外钻石数量
                additionDimondCount = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<CallData>.Ins.UpdateCallClientData(type,repeatCount,additionDimondCount);
            }
            
            //展示入口开启的返还信息 
            if (Singleton<SystemOpener>.Ins.IsOpened(SystemId.COST_REBATE))
            {
                ManagedSingleton<CostRebateData>.Ins.UpdateCallCount(type, itemCount);
            }
            
            // Raised last, once every piece of state from this message is updated.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Call_Ok, null, type);
        }
        
        //升级失败(请求失败包)
        void OnCallUpgradeErr(ByteBuf buf)
        {
            int err = SocketByteUtil.ReadInt32(buf);
            switch (err)
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("类型非法", err);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("升级条件不足", err);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("该类型无法升级", err);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("已达到最大等级", err);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("古神召唤失败未知错误ID", err);
                    break;
            }
        }

        //升级
        void OnCallUpgradeOk(ByteBuf buf)
        {
            int type = SocketByteUtil.ReadInt32(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            // The type must already exist in CallData, because the result is dereferenced
            // directly.
            var call = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(type);
            call.level = level;
            
            // 设置新的buff配置
            var config = ManagedSingleton<CallData>.Ins.GetCallClientProto(type, level);
            call.SetCallClientProto(config);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Call_Upgrade_Ok, null, type);
        }

        void OnCallProgressChange(ByteBuf buf)
        {
            // The buffer holds (type, progress) pairs until it is empty, and each type must
            // already exist in CallData.
            while (buf.ReadableCount > 0)
            {
                int type = SocketByteUtil.ReadInt32(buf);
                int progress = SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<CallData>.Ins.GetCallClientDataByType(type).progress = progress;
            }
        }
    }
}
