/*
 * Builds module 102 requests. Sub-id 0 asks for all activity data and is also sent on Initialize.
 * Sub-id 1 claims a tier's reward by activity id and sub id. Sub-id 2 claims an activity's free
 * prize by its id.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class SingleChargeRebateRequester : BaseRequester<SingleChargeRebateRequester>
    {
        private readonly int ModId = 102;

        public override void Initialize()
        {
            base.Initialize();
            GetData();
        }
        
        public void GetData()
        {
            InitSendBuf(ModId, 0); 
            DoSend();
        }

        public void GetPrize(int id, int subId)
        {
            // The id is written before the subId, and the receiving side must read them in that
            // order.
            var sendBuf = InitSendBuf(ModId, 1);
            sendBuf.WriteInt32(id);
            sendBuf.WriteInt32(subId);
            DoSend();
        }
        
        public void GetFreePrize(int id)
        {
            var sendBuf = InitSendBuf(ModId, 2);
            sendBuf.WriteInt32(id);
            DoSend();
        }
    }
}
