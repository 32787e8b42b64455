/*
 * Sends exchange requests on the Exchange module: command 0, with no payload, asks for all event
 * data; command 1 carries the event id, the entry id and the count as three 32-bit ints.
 */
using System.Timers;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ExchangeShopRequester : BaseRequester<ExchangeShopRequester>
    {
        private readonly int ModId = (int)ModuleId.Exchange;

        public override void Initialize()
        {
            OnExchangeGetData();
        }
        
        //物品兑换数据
        public void OnExchangeGetData()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        //兑换
        public void OnExchange(int id,int SubId,int count) 
        {
            var buf = InitSendBuf(ModId, 1);
            buf.WriteInt32(id);
            buf.WriteInt32(SubId);
            buf.WriteInt32(count);
            DoSend();
        }

    }
}
