/*
 * Builds and sends the hire system's client requests on module 58, the same module id that
 * HireResponser handles. Each method opens a send buffer with a sub-id from 0 to 6, writes the
 * cell id and actor id as 32-bit ints where the request needs them, and sends with DoSend(false).
 * Initialize sends the info request immediately. Replies come back under different sub-ids in
 * HireResponser.
 */
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class HireRequester: BaseRequester<HireRequester>
    {
        private readonly int ModId = 58;

        public override void Initialize()
        {
            OnHireInfoGet();
        }

        //获取派遣信息
        public void OnHireInfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend(false);
        }

        //派遣演员
        public void OnHireSet(int id, int actorId)
        {
            var bytes = InitSendBuf(ModId, 1);
            bytes.WriteInt32(id);
            bytes.WriteInt32(actorId);
            DoSend(false);
        }

        //取消派遣
        public void OnHireCancel(int id)
        {
            var bytes = InitSendBuf(ModId, 2);
            bytes.WriteInt32(id);
            DoSend(false);
        }

        //升级派遣
        public void OnHireUpgrade(int id)
        {
            var bytes = InitSendBuf(ModId, 3);
            bytes.WriteInt32(id);
            DoSend(false);
        }

        //领取某个派遣点奖励
        public void OnHirePrizeGet(int id)
        {
            var bytes = InitSendBuf(ModId, 4);
            bytes.WriteInt32(id);
            DoSend(false);
        }

        public void OnHirePrizeGetAll()
        {
            InitSendBuf(ModId, 5);
            DoSend(false);
        }

        public void OnHireTreasureOpen()
        {
            InitSendBuf(ModId, 6);
            DoSend(false);
        }
    }
}
