/*
 * Decodes replies of the DUNGEON_MOD module for the main dungeon, as one part of the partial
 * DungeonResponser. OnInit binds eleven reply codes; several success handlers take no payload,
 * error handlers read one int code and show a tip, and the end reply only raises
 * Dungeon_Battle_End. DungeonGetOk is the main decoder: it calls DungeonData.Initialize, reads two
 * difficulty ids and three count-prefixed lists, stores them through MainDungeonInfo.Set and
 * raises Dungeon_Main_Get with the info object. The fast-kill reply packs three ints into an
 * EventArgDic for listeners.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 主线副本
    /// </summary>
    public partial class DungeonResponser : BaseResponser
    {
        public override int ModId => (int)PALCARD_SOCKET.DUNGEON_MOD;
     
        
        protected override void OnInit()
        {
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_INDIVIDUAL_ENTER_OK, OnDungeonEnterOk);//进入副本成功
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_INDIVIDUAL_ENTER_ERR,OnDungeonEnterErr);//进入副本失败
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_INDIVIDUAL_END,OnDungeonEnd);//副本结束
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_NEXT_OK,DungeonNextOk);//进入下一层成功
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_NEXT_ERR,DungeonNextErr);//进入下一层失败
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_CONTINUE_OK,DungeonContinueOk);//继续挑战
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_CONTINUE_ERR,DungeonContinueErr);//继续挑战失败
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_DAILY_PRIZE_GET_OK,DungeonDailyPrizeGetOk);//领取当日奖励成功
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_DAILY_PRIZE_GET_ERR,DungeonDailyPrizeGetErr);//领取当日奖励失败
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_GET_OK,DungeonGetOk);//主线副本数据
            handlers.Add((int)PALCARD_SOCKET.DUNGEON_FASTKILL_GET_OK,DungeonFastkillGetok);//处理物主线副本扫荡
        }
        
         /// <summary>
        /// 进入成功
        /// </summary>
        /// <param name="buf"></param>
        protected void OnDungeonEnterOk(ByteBuf buf)
        {
        }

        /// <summary>
        /// 进入失败
        /// </summary>
        /// <param name="buf"></param>
        protected void OnDungeonEnterErr(ByteBuf buf)
        {
            // The map and already-in-dungeon codes have their own text; other codes go to the
            // generic dungeon tip.
            int errType = SocketByteUtil.ReadInt32(buf);
            switch (errType)
            {
                case (int)PALCARD_SOCKET.DUNGEON_INDIVIDUAL_ENTER_ERRTYPE_MAP:
                    TipsUtils.ServerErrorCodeOpenTips("不存在此地图配置", errType);
                    break;
                case (int)PALCARD_SOCKET.DUNGEON_INDIVIDUAL_ENTER_ERRTYPE_INDIVIDUAL:
                    TipsUtils.ServerErrorCodeOpenTips("已在副本中", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }


        /// <summary>
        /// 副本结束
        /// </summary>
        /// <param name="buf"></param>
        protected void OnDungeonEnd(ByteBuf buf)
        {
            // The payload is not read and listeners get no argument, unlike the diamond dungeon
            // end which passes experience.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Battle_End);
        }

        /// <summary>
        /// 进入下一层成功
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonNextOk(ByteBuf buf)
        {

        }

        /// <summary>
        /// 进入下一层失败
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonNextErr(ByteBuf buf)
        {
            // Only the not-in-dungeon code has its own text here.
            int errType = SocketByteUtil.ReadInt32(buf);
            switch (errType)
            {
                case (int)PALCARD_SOCKET.DUNGEON_NEXT_ERRTYPE_INDIVIDUAL:
                    TipsUtils.ServerErrorCodeOpenTips("未在副本中", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }

        /// <summary>
        /// 继续挑战
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonContinueOk(ByteBuf buf)
        {
        }

        /// <summary>
        /// 继续挑战失败
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonContinueErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            switch (errType)
            {
                case (int)PALCARD_SOCKET.DUNGEON_CONTINUE_ERRTYPE_INDIVIDUAL:
                    TipsUtils.ServerErrorCodeOpenTips("边界体无法重新开始", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }

        /// <summary>
        /// 领取当日奖励成功
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonDailyPrizeGetOk(ByteBuf buf)
        {
        }

        /// <summary>
        /// 领取当日奖励失败
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonDailyPrizeGetErr(ByteBuf buf)
        {
            int errType = SocketByteUtil.ReadInt32(buf);
            switch (errType)
            {
                case (int)PALCARD_SOCKET.DUNGEON_DAILY_PRIZE_GET_INDIVIDUAL:
                    TipsUtils.ServerErrorCodeOpenTips("没有正在挑战的副本", errType);
                    break;
                default:
                    TipsUtils.DungeonErrTips(errType);
                    break;
            }
        }


        /// <summary>
        /// 主线副本数据 - 获取返回
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonGetOk(ByteBuf buf)
        {
            // DungeonData.Initialize runs first, so the MainDungeonInfo fetched next is the one
            // present after that call.
            DungeonData.Ins.Initialize();
            var dungeon =  DungeonData.Ins.GetDungeonInfo<MainDungeonInfo>(DungeonMode.Main);

            // The capacity of 10 is only a starting size; longer lists from the server simply
            // grow.
            List<bool> boss = new List<bool>(10);
            List<MainDungeonInfo.Prize> prize = new List<MainDungeonInfo.Prize>(10);
            List<bool> begin = new List<bool>(10);
            
            //最大难度ID
            int maxDifId = SocketByteUtil.ReadInt32(buf);
            //同场景最高难度ID
            int maxSceneDifId = SocketByteUtil.ReadInt32(buf);

            
            //副本是否挑战BOSS
            int bossLen = SocketByteUtil.ReadInt32(buf);
            // Each list is prefixed by its own int count; a count of 3 reads exactly three bools,
            // and a count of 0 or less leaves the list empty.
            for (int i = 0; i < bossLen; i++)
            {
                boss.Add(SocketByteUtil.ReadBool(buf));
            }
            //副本奖励
            int prizeLen = SocketByteUtil.ReadInt32(buf);
            // Each prize record is seven ints (28 bytes) read in field order; changing that order
            // shifts every later read in this reply.
            for (int i = 0; i < prizeLen; i++)
            {
                MainDungeonInfo.Prize p = new MainDungeonInfo.Prize();
                p.level = SocketByteUtil.ReadInt32(buf);
                p.drugLevel = SocketByteUtil.ReadInt32(buf);
                p.bagLevel = SocketByteUtil.ReadInt32(buf);
                p.magicToolLevel = SocketByteUtil.ReadInt32(buf);
                p.coin = SocketByteUtil.ReadInt32(buf);
                p.exp = SocketByteUtil.ReadInt32(buf);
                p.gemstone = SocketByteUtil.ReadInt32(buf);
                prize.Add(p);
            }
            
            //副本是否开始
            int beginLen = SocketByteUtil.ReadInt32(buf);
            // The begin list is read last, so it relies on the boss and prize lists having
            // consumed exactly their counted entries.
            for (int i = 0; i < beginLen; i++)
            {
                begin.Add(SocketByteUtil.ReadBool(buf));
            }
            
            dungeon.Set(maxDifId, maxSceneDifId, boss, prize, begin); // 设置
            // The info object itself is the event argument, so listeners read the values stored
            // just above.
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Main_Get, args: dungeon);
        }
        
        /// <summary>
        /// 处理物主线副本扫荡
        /// </summary>
        /// <param name="buf"></param>
        protected void DungeonFastkillGetok(ByteBuf buf)
        {
            // Three ints are read in the order maxMap, maxLv, useGem, and each goes into the
            // EventArgDic under the EventConst key of the same name.
            int maxMap = SocketByteUtil.ReadInt32(buf);
            int maxLv = SocketByteUtil.ReadInt32(buf);
            int useGem = SocketByteUtil.ReadInt32(buf);
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Main_FASTKILL_GETOK, args: EventArgDic.New()
            .Set(EventConst.maxMap,maxMap)
            .Set(EventConst.maxLv,maxLv)
            .Set(EventConst.useGem,useGem)
            );
        }
    }

}
