/*
 * Decodes the server's equipment replies for a single module id and applies them to the client's
 * equipment state. OnInit maps each command id to a handler, and OnInitPriority marks the success
 * replies for priority parsing. Each handler reads its int32 or bool fields from the ByteBuf in a
 * fixed order, updates the EquipData singleton and raises events through EventModule. Success
 * handlers raise a global event carrying the equip id and usually a dynamic event keyed by the
 * equipment's cell, so per-slot views can refresh. Error handlers show a tip for the codes they
 * recognise, and most then raise an error event. OnGetEquipAll rebuilds the full equipment state
 * and only then initialises EquipModule.
 */
using HotUpdate.Event;
using System.Collections.Generic;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// Every read advances the shared buffer, so each handler must read fields in exactly the order
    /// the server writes them, or later fields come out misaligned.
    /// </summary>
    public class EquipResponser : BaseResponser
    {
        public override int ModId => ActorEquipCMD.MOD_ID;

        /// <summary>
        /// Registers each command id once, pairing each success reply with its matching error reply
        /// where one exists.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_GET_ALL_OK, OnGetEquipAll);
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_ACTIVE_BROADCAST, OnGetEquipActive);

            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_LEVEL_UPGRADE_OK, OnEquipLvUpOk);
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_UPGRADE_ERR, OnEquipLvUpErr);


            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_STRENGTH_OK, OnEquipStrengthOk);
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_STRENGTH_ERR, OnEquipStrengthErr);


            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_COMPOSE_OK, OnEquipComposeOk);
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_COMPOSE_ERR, OnEquipComposeErr);


            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_PUT_ON_OK, OnEquipPutOnOk);
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_PUT_ON_ERR, OnEquipPutOnErr);


            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_TAKE_OFF_OK, OnEquipTakeOffOk);
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_TAKE_OFF_ERR, OnEquipTakeOffErr);

            //快速
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_UPGRADE_QUICK_ERR, OnEquipQuickErr);
            // Quick-upgrade replies carry a batch of level changes plus star entries, decoded by
            // OnEquipQuickOK.
            handlers.Add(ActorEquipCMD.S2C_ACTOR_EQUIP_UPGRADE_QUICK_OK, OnEquipQuickOK);
        }

        /// <summary>
        /// Only success replies are registered with PRIORITY here; the get-all, active-broadcast
        /// and error commands are not listed.
        /// </summary>
        protected override void OnInitPriority()
        {
            RegisterProtoPriority(ActorEquipCMD.S2C_ACTOR_EQUIP_LEVEL_UPGRADE_OK,(int)PriorityLevel.PRIORITY); //优先解析
            RegisterProtoPriority(ActorEquipCMD.S2C_ACTOR_EQUIP_STRENGTH_OK,(int)PriorityLevel.PRIORITY); //优先解析
            RegisterProtoPriority(ActorEquipCMD.S2C_ACTOR_EQUIP_COMPOSE_OK,(int)PriorityLevel.PRIORITY); //优先解析
            RegisterProtoPriority(ActorEquipCMD.S2C_ACTOR_EQUIP_PUT_ON_OK,(int)PriorityLevel.PRIORITY); //优先解析
            RegisterProtoPriority(ActorEquipCMD.S2C_ACTOR_EQUIP_TAKE_OFF_OK,(int)PriorityLevel.PRIORITY); //优先解析

            RegisterProtoPriority(ActorEquipCMD.S2C_ACTOR_EQUIP_UPGRADE_QUICK_OK,(int)PriorityLevel.PRIORITY); //优先解析
        }

        /// <summary>
        /// An id unknown to EquipData is ignored silently. Otherwise three events follow the state
        /// change: a global one carrying the id, one keyed by the equip id, and one keyed by the
        /// equipment's cell.
        /// </summary>
        private void OnGetEquipActive(ByteBuf buf)
        {
            int equipId = SocketByteUtil.ReadInt32(buf);
            var equip = ManagedSingleton<EquipData>.Ins.GetEquipById(equipId);
            if (equip != null) {
                ManagedSingleton<EquipData>.Ins.SetEquipActive(equipId);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_Active, null, equipId, false);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipActiveKey, equipId), null, null, false);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellActiveEventKey, equip.cell), null, null, false);
            }
        }

        /// <summary>
        /// Payload is equip id then level; the level is passed unchanged to SetEquipLvUp. The equip
        /// is looked up first so its cell can key the dynamic event, and unknown ids change
        /// nothing.
        /// </summary>
        private void OnEquipLvUpOk(ByteBuf buf)
        {
            int equipId = SocketByteUtil.ReadInt32(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            var equip = ManagedSingleton<EquipData>.Ins.GetEquipById(equipId);
            if (equip != null)
            {
                ManagedSingleton<EquipData>.Ins.SetEquipLvUp(equipId,level);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_LvUp_OK, null, equipId, false);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellLvUpEventKey, equip.cell), null, null, false);
            }
        }

        /// <summary>
        /// Only three error codes produce a tip; any other code shows nothing, but Equip_LvUp_Err
        /// is raised in every case.
        /// </summary>
        private void OnEquipLvUpErr(ByteBuf buf)
        {
            int errorType =SocketByteUtil.ReadInt32(buf);
            if (errorType == (int)ServerErrorType.ID)
            {
                TipsUtils.ServerErrorCodeOpenTips("id非法", errorType);
            }
            else if (errorType == (int)ServerErrorType.MaxLevel)//最大等级了
            {
                TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", errorType);
            }
            else if (errorType == (int)ServerErrorType.ItemMin)//道具不够了
            {
                TipsUtils.ServerErrorCodeOpenTips("道具不够", errorType);
            }

            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_LvUp_Err, null, null, false);
        }
        
        /// <summary>
        /// Same layout and flow as level-up (equip id, then level), but routed to
        /// SetEquipStrengthUp and the cell's strength event.
        /// </summary>
        private void OnEquipStrengthOk(ByteBuf buf)
        {
            int equipId = SocketByteUtil.ReadInt32(buf);
            int level = SocketByteUtil.ReadInt32(buf);
            var equip = ManagedSingleton<EquipData>.Ins.GetEquipById(equipId);
            if (equip != null)
            {
                ManagedSingleton<EquipData>.Ins.SetEquipStrengthUp(equipId,level);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_Strength_OK, null, equipId, false);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellStrengthEventKey, equip.cell), null, null, false);
            }
        }

        /// <summary>
        /// The default branch means every error code shows some tip here, unlike the if-chains in
        /// the other error handlers. Equip_Strength_Err fires afterwards regardless.
        /// </summary>
        private void OnEquipStrengthErr(ByteBuf buf)
        {
            int errorType =SocketByteUtil.ReadInt32(buf);
            switch (errorType)
            {
                case (int)ServerErrorType.ID: //id非法
                    TipsUtils.ServerErrorCodeOpenTips("id非法", errorType);
                    break;
                case (int)ServerErrorType.Lv: //等级不对
                    TipsUtils.ServerErrorCodeOpenTips("无效等级", errorType);
                    break;
                case (int)ServerErrorType.ItemMin: //道具不够
                    TipsUtils.ServerErrorCodeOpenTips("道具不够", errorType);
                    break;
                case (int)ServerErrorType.NotActive: //未激活
                    TipsUtils.ServerErrorCodeOpenTips("未激活", errorType);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("装备强化失败未知错误类型", errorType);
                    break;
            }
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_Strength_Err, null, null, false);
        }

        /// <summary>
        /// Payload is a single equip id; unknown ids are ignored.
        /// </summary>
        private void OnEquipComposeOk(ByteBuf buf)
        {
            int equipId = SocketByteUtil.ReadInt32(buf);
            var equip = ManagedSingleton<EquipData>.Ins.GetEquipById(equipId);
            if (equip != null)
            {
                ManagedSingleton<EquipData>.Ins.SetEquipComposeSucc(equipId);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_Compose_OK, null, equipId, false);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellComposeEventKey, equip.cell), null, null, false);
            }
        }

        /// <summary>
        /// Three codes produce a tip, other codes produce no visible effect, and no event is raised
        /// from this handler.
        /// </summary>
        private void OnEquipComposeErr(ByteBuf buf)
        {
            int errorType =SocketByteUtil.ReadInt32(buf);
            if (errorType == (int)ServerErrorType.ID) //id非法
            {
                TipsUtils.ServerErrorCodeOpenTips("id非法", errorType);
            }
            else if (errorType == (int)ServerErrorType.Lv)  //等级不足
            {
                TipsUtils.ServerErrorCodeOpenTips("等级不够", errorType);
            }
            else if (errorType == (int)ServerErrorType.ItemMin) //道具不够
            {
                TipsUtils.ServerErrorCodeOpenTips("道具不够", errorType);
            }
        }
        
        /// <summary>
        /// Payload is equip id then hero id; both go to SetEquipPutOn, and the cell event uses the
        /// equipment's cell as stored in EquipData.
        /// </summary>
        private void OnEquipPutOnOk(ByteBuf buf)
        {
            int equipId = SocketByteUtil.ReadInt32(buf);
            int heroId = SocketByteUtil.ReadInt32(buf);
            var equip = ManagedSingleton<EquipData>.Ins.GetEquipById(equipId);
            if (equip != null)
            {
                ManagedSingleton<EquipData>.Ins.SetEquipPutOn(equipId,heroId);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_PutOn_OK, null, equipId, false);
                AOT.Singleton<EventModule>.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.EquipCellPutOnEventKey, equip.cell), null, null, false);
            }
        }

        /// <summary>
        /// Two codes get a tip; Equip_PutOn_Err fires for every code.
        /// </summary>
        private void OnEquipPutOnErr(ByteBuf buf)
        {
            int errorType =SocketByteUtil.ReadInt32(buf);
            if (errorType == (int)ServerErrorType.ID) //id非法
            {
                TipsUtils.ServerErrorCodeOpenTips("id非法", errorType);
            }
            else if (errorType == (int)ServerErrorType.CastNotOnArms) //没有上阵对应职业的演员
            {
                TipsUtils.ServerErrorCodeOpenTips("没有上阵对应职业的演员", errorType);
            }
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_PutOn_Err, null, null, false);
        }
        
        /// <summary>
        /// Reads three ints (equip id, cell, hero id) so the whole payload is consumed. The update
        /// goes straight to SetEquipTakeOff with equip id and cell, without a lookup, and only the
        /// global event is raised.
        /// </summary>
        private void OnEquipTakeOffOk(ByteBuf buf)
        {
            int equipId = SocketByteUtil.ReadInt32(buf);
            int cell = SocketByteUtil.ReadInt32(buf);
            int heroId = SocketByteUtil.ReadInt32(buf);
            ManagedSingleton<EquipData>.Ins.SetEquipTakeOff(equipId,cell);
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_TakeOff_OK, null, equipId, false);
        }

        /// <summary>
        /// Two codes get a tip; Equip_TakeOff_Err fires for every code.
        /// </summary>
        private void OnEquipTakeOffErr(ByteBuf buf)
        {
            int errorType =SocketByteUtil.ReadInt32(buf);
            if (errorType == (int)ServerErrorType.Cell) //非法部位
            {
                TipsUtils.ServerErrorCodeOpenTips("非法部位", errorType);
            }
            else if (errorType == (int)ServerErrorType.NotOnEquip) //没装备可供卸
            {
                TipsUtils.ServerErrorCodeOpenTips("没有穿装备", errorType);
            }
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_TakeOff_Err, null, null, false);
        }

        /// <summary>
        /// The payload is a count n, then n pairs of equip id and new level, then star pairs
        /// running to the end of the buffer. For example, a count of 2 with pairs (11, 5) and (12,
        /// 3), where the equips were at levels 4 and 2, yields level-up entries {11,5,1,4} and
        /// {12,3,1,2}. The third element tags the list: 1 for level-ups and 2 for star entries.
        /// </summary>
        private void OnEquipQuickOK(ByteBuf buf)
        {
            int num = SocketByteUtil.ReadInt32(buf);
            List<int[]> lvUps=new List<int[]>();
            List<int[]> upStars=new List<int[]>();
            for (int i = 0; i < num; i++)
            {
                int equipId = SocketByteUtil.ReadInt32(buf);
                int level = SocketByteUtil.ReadInt32(buf);
                // Read before SetEquipLvUp so the entry keeps the level held before this reply.
                int oldLv=ManagedSingleton<EquipData>.Ins.GetEquipById(equipId).lv;
                ManagedSingleton<EquipData>.Ins.SetEquipLvUp(equipId,level);
                lvUps.Add(new int[]{equipId,level,1,oldLv});
            }

            // The star section has no count, so it is bounded only by the readable bytes left.
            // Star levels are not written to EquipData individually; they reach it only through
            // setQuickArr.
            while (buf.ReadableCount>0)
            {
                int equipId = SocketByteUtil.ReadInt32(buf);
                int starLv = SocketByteUtil.ReadInt32(buf);
                upStars.Add(new int[]{equipId,starLv,2});
            }
            // Both lists are handed over together before the event, which itself carries no data.
            ManagedSingleton<EquipData>.Ins.setQuickArr(lvUps,upStars);
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_Quick_OK, null, null, false);
        }
        
        /// <summary>
        /// Only the ID code produces a tip, and no event is raised.
        /// </summary>
        private void OnEquipQuickErr(ByteBuf buf)
        {
            int errorType =SocketByteUtil.ReadInt32(buf);
            if (errorType == (int)ServerErrorType.ID) //id非法
            {
                TipsUtils.ServerErrorCodeOpenTips("没有可升级的装备", errorType);
            }
        }

        /// <summary>
        /// Full sync. The reply starts with a fixed block of body equip ids, followed by
        /// variable-length equipment records until the buffer is empty. Each record holds id, cell,
        /// hero id and an active flag, plus level and star only when the flag is set.
        /// </summary>
        private void OnGetEquipAll(ByteBuf buf)
        {
            int equipId = 0;
            int cell = 0;
            int heroId = 0;

            
            
            // Exactly five ints are consumed, each stored under its index 0 through 4 via
            // SetBodyEquip.
            for (int i = 0; i < 5; i++)
            {
                int bodyEquipId =SocketByteUtil.ReadInt32(buf);
                ManagedSingleton<EquipData>.Ins.SetBodyEquip(i,bodyEquipId);
            }
            
            while (buf.ReadableCount > 0)
            {
                equipId = SocketByteUtil.ReadInt32(buf);
                cell = SocketByteUtil.ReadInt32(buf);
                heroId = SocketByteUtil.ReadInt32(buf);
                bool isActive = SocketByteUtil.ReadBool(buf);
                int level = 0;
                // Inactive records omit the level and star fields, so reading them unconditionally
                // would misalign every following record. Inactive equips are stored with level 0,
                // and the star value is read only to move past it.
                if (isActive)
                {
                    level = SocketByteUtil.ReadInt32(buf);
                    int starup = SocketByteUtil.ReadInt32(buf);
                }
         
                ManagedSingleton<EquipData>.Ins.SetEquipSvrData(equipId,cell,heroId,level);
            }
            
            AOT.Singleton<EventModule>.Ins.TriggerEvent(EventId.Equip_GetAll, null, null, false);
            // Runs after all records are stored and Equip_GetAll has fired, so EquipModule
            // initialises against the populated data.
            ManagedSingleton<EquipModule>.Ins.OnInitialize();
        }
        
        
    }
}
