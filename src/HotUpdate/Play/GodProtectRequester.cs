/*
 * Builds and sends guardian requests on module 70. Each method starts a buffer with a sub-id,
 * writes its int32 or bool fields in a fixed order, and sends it. Replies come back through
 * GodProtectResponser. Initialize sends GetInfo immediately, so it must run only after
 * GodProtectAbsData is initialized.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 守护神请求
    /// </summary>
    public class GodProtectRequester : BaseRequester<GodProtectRequester>
    {
        /// <summary>
        /// This is the same module number that GodProtectResponser declares.
        /// </summary>
        private readonly int ModId = 70;

        public override void Initialize()
        {
            base.Initialize();
            GetInfo();
        }

        /// <summary>
        /// 获取守护神数据
        /// </summary>
        public void GetInfo()
        {
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        /// <summary>
        /// 唤醒守护神
        /// </summary>
        /// <param name="id"></param>
        public void OpenGodProtect(int id)
        {
            var bf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(bf, id);
            DoSend(false);
        }

        /// <summary>
        /// 设置守护神同行
        /// </summary>
        /// <param name="id"></param>
        /// <param name="teamId"></param>
        public void SetTogether(int id, int teamId)
        {
            var bf = InitSendBuf(ModId, 2);
            // The id is written before teamId, matching this method's parameter order;
            // GodProtectAbsData.SetTogether instead takes the team first.
            SocketByteUtil.WriteInt32(bf, id);
            SocketByteUtil.WriteInt32(bf, teamId);
            DoSend(false);
        }

        /// <summary>
        /// 解除设置守护神同行
        /// </summary>
        public void ReleaseTogether(int id, int teamId)
        {
            var bf = InitSendBuf(ModId, 3);
            // Same field order as SetTogether: guardian id, then team id.
            SocketByteUtil.WriteInt32(bf, id);
            SocketByteUtil.WriteInt32(bf, teamId);
            DoSend(false);
        }

        /// <summary>
        /// 升级守护神
        /// </summary>
        /// <param name="id"></param>
        public void Upgrade(int id)
        {
            var bf = InitSendBuf(ModId, 4);
            SocketByteUtil.WriteInt32(bf, id);
            DoSend(false);
        }

        /// <summary>
        /// 升级神器
        /// </summary>
        /// <param name="id"></param>
        public void RelicUpgrade(int id, int position)
        {
            var bf = InitSendBuf(ModId, 5);
            SocketByteUtil.WriteInt32(bf, id);
            SocketByteUtil.WriteInt32(bf, position);
            DoSend(false);
        }

        /// <summary>
        /// 修炼
        /// </summary>
        /// <param name="id"></param>
        public void Cultivate(int id)
        {
            // Cultivate uses sub-id 7 and CultivateLock uses 6, so the ids do not follow method
            // order.
            var bf = InitSendBuf(ModId, 7);
            SocketByteUtil.WriteInt32(bf, id);
            DoSend(false);
        }

        public void CultivateLock(int id, int position)
        {
            var bf = InitSendBuf(ModId, 6);
            SocketByteUtil.WriteInt32(bf, id);
            SocketByteUtil.WriteInt32(bf, position);
            DoSend(false);
        }

        /// <summary>
        /// 召唤神佑降临
        /// </summary>
        /// <param name="teamId"></param>
        public void Call(int teamId)
        {
            var bf = InitSendBuf(ModId, 8);
            // Only the team id is written; no guardian id is sent.
            SocketByteUtil.WriteInt32(bf, teamId);
            DoSend(false);
        }
        /// <summary>
        /// 修改守护神自动战斗状态
        /// </summary>
        /// <param name="state"></param>
        public void AutoFightChange(bool state)
        {
            var bf = InitSendBuf(ModId, 9);
            // The state goes out through WriteBool, not as an int32.
            SocketByteUtil.WriteBool(bf, state);
            DoSend(false);
        }
    }
}
