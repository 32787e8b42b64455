/*
 * Builds and sends Savage Land requests under module id 87. Each request carries its own sub-id
 * byte from 0 to 8, followed by any int arguments in the order they are written. Initialize sends
 * the data fetch at once, and every request goes out through DoSend(false).
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SavageLandRequester: BaseRequester<SavageLandRequester>
    {
        private readonly int ModId = 87;

        public override void Initialize()
        {
            this.SavageLandGet();
        }

        /// <summary>
        /// 蛮荒之地数据获取
        /// </summary>
        public void SavageLandGet()
        {
            InitSendBuf(ModId, (byte)0);
            DoSend(false);
        }

        /// <summary>
        /// 篝火激活
        /// </summary>
        public void SavageLandOpenCampfire(int sceneId, int index)
        {
            // After the header come sceneId and then index as two 32-bit ints; the post, prize and
            // enter requests use the same layout.
            var buf = InitSendBuf(ModId, (byte)1);
            SocketByteUtil.WriteInt32(buf, sceneId);
            SocketByteUtil.WriteInt32(buf, index);
            DoSend(false);
        }

        /// <summary>
        /// 传送门激活
        /// </summary>
        public void SavageLandOpenPost(int sceneId, int index)
        {
            var buf = InitSendBuf(ModId, (byte)2);
            SocketByteUtil.WriteInt32(buf, sceneId);
            SocketByteUtil.WriteInt32(buf, index);
            DoSend(false);
        }

        /// <summary>
        /// 传送门进度奖励领取
        /// </summary>
        public void SavageLandPostPrizeGet(int sceneId, int index)
        {
            var buf = InitSendBuf(ModId, (byte)3);
            SocketByteUtil.WriteInt32(buf, sceneId);
            SocketByteUtil.WriteInt32(buf, index);
            DoSend(false);
        }

        /// <summary>
        /// 进入指定章节指定传送门
        /// </summary>
        public void SavageLandEnter(int sceneId, int index)
        {
            var buf = InitSendBuf(ModId, (byte)4);
            SocketByteUtil.WriteInt32(buf, sceneId);
            SocketByteUtil.WriteInt32(buf, index);
            DoSend(false);
        }

        /// <summary>
        /// 死亡回传，请求回上次点亮传送阵
        /// </summary>
        public void SavageLandDieToPostTeleport()
        {
            // Sub-ids 0, 5 and 6 send no body beyond the header.
            InitSendBuf(ModId, (byte)5);
            DoSend(false);
        }

        /// <summary>
        /// 任务提交
        /// </summary>
        public void SavageLandTaskSubmit()
        {
            InitSendBuf(ModId, (byte)6);
            DoSend(false);
        }
        
        /// <summary>
        /// 打开宝箱
        /// </summary>
        public void SavageLandChestOpen(int id)
        {
            // Both chest requests send one 32-bit int, the chest id.
            var buf = InitSendBuf(ModId, 7);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(false);
        }
        
        /// <summary>
        /// 开启战斗后，检查宝箱状态
        /// </summary>
        public void SavageLandChestFightStatusCheck(int id)
        {
            var buf = InitSendBuf(ModId, 8);
            SocketByteUtil.WriteInt32(buf, id);
            DoSend(false);
        }
    }
}
