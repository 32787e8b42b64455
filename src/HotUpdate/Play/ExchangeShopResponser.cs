/*
 * Handles server replies for the exchange module: command 0 carries the full event data, 2
 * confirms an exchange and 1 reports a failure code. A data reply rebuilds ExchangeData from
 * scratch, then builds tabs and red dots and raises Exchange_Get_Data so an open window reloads. A
 * success reply passes the entry id and count to AddInfoData.
 */
using System.Linq;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ExchangeShopResponser : BaseResponser
    {
        public override int ModId => (int)ModuleId.Exchange;
        

        ExchangeData exchangeData;
        protected override void OnInit()
        {
            handlers.Add(0, OnExchangeGetOk);
            handlers.Add(2, OnExchangePrizeOk);
            handlers.Add(1, OnExchangePrizeErr);
            exchangeData = ManagedSingleton<ExchangeData>.Ins;
        }
        private void OnExchangeGetOk(ByteBuf buf)
        {
            exchangeData = ManagedSingleton<ExchangeData>.Ins;
            exchangeData.Clear();
            
            // Reads blocks until the buffer is empty; entries pile up across blocks, while id,
            // times and counts keep only the last block's values.
            while (buf.ReadableCount > 0)
            {
                var proto = MessageUtils.DeSerialize<Proto.ExchangeProto>(buf);
                exchangeData.id = proto.Id;
                exchangeData.StratTime = buf.ReadInt64();
                exchangeData.EndTime = buf.ReadInt64();
                // Each entry is read as id, idx, limit type, limit, cost, prize, then a
                // count-prefixed list of string params, in exactly this order.
                int len = buf.ReadInt32();
                for (int i = 0; i < len; i++)
                {
                    ExchangeInfo info = new ExchangeInfo();
                    info.id = buf.ReadInt32();
                    info.idx = buf.ReadInt32();
                    info.limitType = buf.ReadInt32();
                    info.limit = buf.ReadInt32();
                    info.costProto = MessageUtils.DeSerialize<Proto.CostProto>(buf);
                    info.prizeProto = MessageUtils.DeSerialize<Proto.PrizeProto>(buf);
                    var prizelen = buf.ReadInt32();
                    for (int j = 0; j < prizelen; j++)
                    {
                        info.param.Add(buf.ReadString());
                    }
                    exchangeData.AddInfos(info);
                }
                // Counts from the proto are copied into an array sized by the entry count, since
                // entries address it by idx.
                exchangeData.counts = new int[len];
                int[] indices = proto.Count.ToArray();
                for (int i = 0; i < indices.Length; i++)
                {
                    exchangeData.counts[i] = indices[i];
                }
            }
            // Order matters: tabs and red dots need the entries added above, and the event fires
            // last so listeners see complete data.
            ManagedSingleton<ExchangeData>.Ins.BotsInit();
            exchangeData.RegisterHD();
            ExchangeModule.Ins.OnInitialize();
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.TriggerEvent(EventId.Exchange_Get_Data, null, null);
         
        }

        private void OnExchangePrizeErr(ByteBuf buf)
        {
            int code = buf.ReadInt32();
            // Codes 1 to 7 map to fixed messages; any other code gets the generic text.
            switch (code)
            {
                case 1: TipsUtils.ServerErrorCodeOpenTips("id非法", code); break;
                case 2: TipsUtils.ServerErrorCodeOpenTips("兑换配置id非法", code); break;
                case 3: TipsUtils.ServerErrorCodeOpenTips("不在活动时间内", code); break;
                case 4: TipsUtils.ServerErrorCodeOpenTips("数量非法", code); break;
                case 5: TipsUtils.ServerErrorCodeOpenTips("消耗不够", code); break;
                case 6: TipsUtils.ServerErrorCodeOpenTips("背包已满", code); break;
                case 7: TipsUtils.ServerErrorCodeOpenTips("兑换数量达到最大值", code); break;
                default: TipsUtils.ServerErrorCodeOpenTips("额外报错", code); break;
            }

        }

        private void OnExchangePrizeOk(ByteBuf buf)
        {
            var id = buf.ReadInt32();
            var subIdid = buf.ReadInt32();
            var count = buf.ReadInt32();
            ManagedSingleton<ExchangeData>.Ins.AddInfoData(subIdid,  count);
        }
    }
}
