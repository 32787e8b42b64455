/*
 * Sends the sale module's requests. Message 0 with no payload asks for all gift data, both from
 * Initialize and from GetSaleData. Message 1 with sale id and sub id asks for a free claim.
 * SaleGiftResponser receives the replies, and its message 0 rebuilds the package cache.
 */
using HotUpdate.Socket;

#region C2S

namespace HotUpdate.Play
{
    public class SaleGiftRequester : BaseRequester<SaleGiftRequester>
    {
        private readonly int ModId = (int)ModuleID.Sale;

        public override void Initialize()
        {
            GetGiftData();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public void GetSaleData()
        {
            GetGiftData();
        }

        private void GetGiftData()
        {
            var buf = InitSendBuf(ModId, 0);
            DoSend();
        }
        /// <summary>
        /// 免费领取
        /// </summary>
        /// <param name="saleId"></param>
        /// <param name="subId"></param>
        public void SaleFreeGet(int  saleId, int subId)
        {
            var buf = InitSendBuf(ModId, 1);
            
            SocketByteUtil.WriteInt32(buf, saleId);
            SocketByteUtil.WriteInt32(buf, subId);
            
            DoSend();
        }
    }
}

#endregion
