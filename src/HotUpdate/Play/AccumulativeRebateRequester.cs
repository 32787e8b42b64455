/*
 * Sends the three client requests of module 37. Sub-command 0 asks for all rebate data and is sent
 * once from Initialize; 1 claims one tier by activity id and sub id; 2 claims the free prize.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class AccumulativeRebateRequester : BaseRequester<AccumulativeRebateRequester>
    {
        private readonly int ModId = 37;
        
        public override void Initialize()
        {
            base.Initialize();
            //  进游戏的时候初始化
            OnChargeRebateInfoGet();
        }
        
        //请求充值返利信息,服务端会推送所有的数据过来
        public void OnChargeRebateInfoGet()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }
        
        //请求领取某一档的充值返利奖励
        public void OnChargeRebatePrizeGet(int id, int subId)
        {
            ByteBuf buf = InitSendBuf(ModId, 1);
            buf.WriteInt32(id);
            buf.WriteInt32(subId);
            DoSend();
        }

        //请求免费领取充值返利奖励
        public void OnCharageRebateFreePrizeGet()
        {
            InitSendBuf(ModId, 2);
            DoSend();
        }
    }
}
