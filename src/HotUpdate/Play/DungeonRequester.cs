/*
 * Sends main dungeon requests. Initialize runs the base setup and then at once asks for the prize
 * info, so that data is requested as soon as the requester is set up. Most methods send only the
 * module id and a request code; touch, continue and fast-kill add one int or bool. Leaving also
 * stops the leader's movement and raises the local leave event before the request goes out.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 主线副本
    /// </summary>

    public class DungeonRequester : BaseRequester<DungeonRequester>
    {
        public override void Initialize()
        {
             // Base setup runs before the first send made just below.
             base.Initialize();
             //初始化主线副本 领取相关数据
             MainDungeonPrizeInfoData();
        }
        
        // 模块id
        private readonly int ModId = (int)PALCARD_SOCKET.DUNGEON_MOD;


        //发送进入副本
        public void DungeonIndividualEnter()
        {
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_INDIVIDUAL_ENTER);
            DoSend();
        }
        
        // 离开副本
        public void LeaveDungeon()
        {
            // Movement is stopped and listeners are told about the leave before the request is
            // sent, so the client acts on the leave before any server reply.
            LeaderUtils.StopMove();
            Singleton<EventModule>.Ins.TriggerEvent(EventId.Dungeon_Leave);
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_LEAVE);
            DoSend();
        }

        /// <summary>
        /// 触碰物体获得奖励
        /// </summary>
        /// <param name="guid">物体id</param>
        public void TriggerTouch(int guid)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_TRIGGER_TOUCH), guid);
            DoSend();
        }

        /// <summary>
        /// 请求进入下一层  无须战斗时进入
        /// </summary>
        public void MainDungeonNext()
        {
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_NEXT);
            DoSend();
        }

        /// <summary>
        /// 继续挑战
        /// </summary>
        /// <param name="challengeMax">true 表示要固定在最大难度挑战，  false 不用传任何值</param>
        public void MainDungeonContinue(bool challengeMax)
        {
            // One bool is the whole payload of this request.
            SocketByteUtil.WriteBool(InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_CONTINUE), challengeMax);
            DoSend();
        }


        /// <summary>
        /// 主线副本：领取每日奖励
        /// </summary>
        public void MainDungeonDailyPrizeGet()
        {
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_DAILY_PRIZE_GET);
            DoSend();
        }

        /// <summary>
        /// 主线副本：请求主线副本数据
        /// </summary>
        public void MainDungeonGetData()
        {
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_GET);
            DoSend();
        }
        /// <summary>
        /// 主线副本： 每天20点之前请求主线副本领取相关数据
        /// </summary>
        public void MainDungeonPrizeInfoData()
        {
            // Besides Initialize, the task-change broadcast handler in DungeonResponser calls this
            // whenever MainDungeonRewardBtn returns false.
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_PRIZE_INFO_GET);
            DoSend();
        }


        /// <summary>
        /// 主线副本： 15点领奖时间 每天20点之前请求主线副本领取相关数据
        /// </summary>
        public void MainDungeonPrizeGet()
        {
            InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_PRIZE_GET);
            DoSend();
        }
        
        
        /// <summary>
        /// 主线副本： 15点领奖时间 扫荡副本获取可以扫荡的最大章节
        /// </summary>
        public void FastkillGet(int type)
        {
            SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)PALCARD_SOCKET.DUNGEON_FASTKILL_GET), type);
            DoSend();
        }


    }
}
