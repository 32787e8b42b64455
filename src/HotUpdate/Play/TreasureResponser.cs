/*
 * Handles the treasure replies from the server under module id 53: OnInit maps each message sub-id
 * to a handler that reads fields from the ByteBuf in the order the server writes them. Success
 * handlers store the result in TreasureData first and then fire an EventModule event, so listeners
 * already see the updated data; error handlers read an error code and show a tip for it.
 */
using UnityEngine;
using HotUpdate.Socket;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play 
{
    public class TreasureResponser : BaseResponser 
    {
        public override int ModId => 53;

        protected override void OnInit()
        {
            // Keys are the sub-ids 0 to 6 within module 53; after 0, odd ids are error replies and
            // even ids are success replies.
            handlers.Add(0, OnTreasureGetOk);//0
            handlers.Add(1, OnTreasureUpgradeErr);//1
            handlers.Add(2, OnTreasureUpgradeOk);//2
            handlers.Add(3, OnTreasurePutOnErr);//3
            handlers.Add(4, OnTreasurePutOnOk);//4
            handlers.Add(5, OnTreasureTakeOffErr);//5
            handlers.Add(6, OnTreasureTakeOffOk);//6
        }

		/// <summary>
        /// 获取所有圣物成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnTreasureGetOk(ByteBuf buf)
        {
            int id = 0;
            int level = 0;
            int slot = 0;
            // The reply is a run of treasure records read until the buffer is empty: id, level, a
            // have_team flag, and only when that flag is true the team id and slot. A treasure
            // without a team is stored with team id 0, and an empty buffer stores nothing but
            // still runs the steps below.
            while (buf.ReadableCount > 0)
            {
				id = SocketByteUtil.ReadInt32(buf);//id
                level = SocketByteUtil.ReadInt32(buf);//level
                var haveTeam = SocketByteUtil.ReadBool(buf);//have_team
                int putonTeamId = 0;
                if(haveTeam)
                {
                    putonTeamId = SocketByteUtil.ReadInt32(buf);//puton_team_id
                    slot = SocketByteUtil.ReadInt32(buf);//slot
                }
                ManagedSingleton<TreasureData>.Ins.UpdateTreasureData(id, level, putonTeamId, slot);
            }

            // Runs only after every record has been stored, so OnInitialize and Treasure_Get_All
            // listeners see the complete list.
            ManagedSingleton<TreasureModule>.Ins.OnInitialize();//所有圣物初始化完成时调用
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Treasure_Get_All);
        }

		/// <summary>
        /// 升级失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnTreasureUpgradeErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);//error_code
            // Codes 1 to 3 each get their own message; any other code falls to default, which
            // shows a generic message together with the code.
            switch(code) 
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("已经到达满级了", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("当前升级材料不足，无法升级", code);
                    break;
				default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", code);
                    break;
            }
        }

		/// <summary>
        /// 升级成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnTreasureUpgradeOk(ByteBuf buf)
        {
			int id = SocketByteUtil.ReadInt32(buf);//id
            int level = SocketByteUtil.ReadInt32(buf);//level
			// The level is stored before the event fires, and the event carries only the treasure
			// id, so listeners read the new level from TreasureData.
			ManagedSingleton<TreasureData>.Ins.UpdateTreasureLevel(id, level);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Treasure_Upgrade_Ok, null, id);
        }

        /// <summary>
        /// 装备圣物失败
        /// </summary>
        /// <param name="buf"></param>
        private void OnTreasurePutOnErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);//error_code
            switch(code) 
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("id非法", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("没有上阵对应职业的演员", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("圣物未激活", code);
                    break;
				case 4:
                    TipsUtils.ServerErrorCodeOpenTips("非法队伍id", code);
                    break;
				default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", code);
                    break;
            }
        }

		/// <summary>
        /// 装备圣物成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnTreasurePutOnOk(ByteBuf buf)
        {
			int id = SocketByteUtil.ReadInt32(buf);//id
            var teamId = SocketByteUtil.ReadInt32(buf);//team_id
			// The team assignment is recorded first, then Treasure_PutOn_Ok fires with the
			// treasure id.
			ManagedSingleton<TreasureData>.Ins.UpdateTreasurePutOn(id, teamId);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Treasure_PutOn_Ok, null, id);
        }

		/// <summary>
        /// 卸下圣物错误
        /// </summary>
        /// <param name="buf"></param>
        private void OnTreasureTakeOffErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);//error_code
            switch(code) 
            {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("没有穿圣物", code);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("非法队伍id", code);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("非法槽位", code);
                    break;
				default:
                    TipsUtils.ServerErrorCodeOpenTips("未定义的错误类型：", code);
                    break;
            }
        }

		/// <summary>
        /// 卸下圣物成功
        /// </summary>
        /// <param name="buf"></param>
        private void OnTreasureTakeOffOk(ByteBuf buf)
        {
			int id = SocketByteUtil.ReadInt32(buf);//id
            int teamId = SocketByteUtil.ReadInt32(buf);//team_id
            int slot = SocketByteUtil.ReadInt32(buf);//slot
			// The data update is keyed by team and slot only; the treasure id is read just to pass
			// it with the Treasure_TakeOff_Ok event.
			ManagedSingleton<TreasureData>.Ins.UpdateTreasureTakeOff(teamId, slot);

            Singleton<EventModule>.Ins.TriggerEvent(EventId.Treasure_TakeOff_Ok, null, id);
        }
    }
}
