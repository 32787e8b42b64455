/*
 * Builds and sends requests for module 43, the module id ChargeQueueResponser handles. Sub-id 0
 * asks for the full activity data, and 2 asks for the free reward. Sub-id 1 claims one prize, with
 * three int32 fields written in the order saleId, RMB, Day.
 */
using HotUpdate.Socket;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ChargeQueueRequester : BaseRequester<ChargeQueueRequester>
    {
        private readonly int ModId = 43;
        public override void Initialize()
        {
            GetGiftData();
        }
        public void GetSaleData()
        {
            
            GetGiftData();
        }
        private void GetGiftData()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }
        public void SaleFreeGet()
        {
            InitSendBuf(ModId, 2);
            DoSend();
        }

        public void GetPrizeData(int saleId, int RMB, int Day)
        {
            var buf = InitSendBuf(ModId, 1);
            SocketByteUtil.WriteInt32(buf, saleId);
            SocketByteUtil.WriteInt32(buf, RMB);
            SocketByteUtil.WriteInt32(buf, Day);
            DoSend();
        }
    }
}
