/*
 * Builds and sends arena requests. Each method starts a buffer with the arena module id and a
 * request sub-id, writes any payload, and sends it. Replies are decoded by ArenaResponser, which
 * handles the same module id. Initialize asks for the arena data right away.
 */
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 竞技场请求类
    /// </summary>
    public class ArenaRequester : BaseRequester<ArenaRequester>
    {
        sealed public override void Initialize()
        {
            //自动请求接口
            OnArenaGet();
        }

        /// <summary>
        /// Arena module id written at the start of every request. It must match ArenaResponser's
        /// ModId.
        /// </summary>
        private readonly int ModId = (int)ProtoId.Arena;

        /// <summary>
        /// 获取数据接口
        /// </summary>
        public void OnArenaGet()
        {
            // This request has no payload beyond the module and request ids.
            ByteBuf buf = InitSendBuf(ModId, (int)ProtoArenaSend.ProtoArenaGet);
            DoSend(false);
        }
        
        /// <summary>
        /// 匹配刷新接口
        /// </summary>
        public void OnArenaRefresh()
        {
            ByteBuf buf = InitSendBuf(ModId, (int)ProtoArenaSend.ProtoArenaRefresh);
            DoSend(false);
        }
        

        /// <summary>
        /// 增加挑战次数接口
        /// </summary>
        public void OnArenaBuyChallengeCount(int count)
        {
            // The payload is a single Int32 quantity. The success reply carries the total number
            // bought today.
            ByteBuf buf = InitSendBuf(ModId, (int)ProtoArenaSend.ProtoArenaBuyChallengeCount);
            //购买数量
            SocketByteUtil.WriteInt32(buf, count);
            DoSend(false);
        }

        /// <summary>
        /// 请求敌方英雄数据接口
        /// </summary>
        /// <param name="heroId"></param>
        public void OnArenaDungeonEnter(HeroId heroId)
        {
            // The hero id writes itself into the buffer as the only payload.
            ByteBuf buf = InitSendBuf(ModId, (int)ProtoArenaSend.ProtoArenaDungeonEnter);
            //Id
            heroId.Encode(buf);
            DoSend(false);
        }

        /// <summary>
        /// 获取挑战记录
        /// </summary>
        public void OnArenaBattleRecord()
        {
            ByteBuf buf = InitSendBuf(ModId, (int)ProtoArenaSend.ProtoArenaBattleRecord);
            DoSend(false);
        }
    }
}
