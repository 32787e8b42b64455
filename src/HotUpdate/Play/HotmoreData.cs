/*
 * Registers as the handler for timed limit prizes when initialized. Start and end do nothing.
 * Every update re-requests data from a fixed list of feature requesters and resends entrance data,
 * so each of those features refreshes whenever a limit-prize update arrives.
 */
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HotmoreData : DataSingleton<HotmoreData>,LimitPrizeHandler
    {
        public override void Initialize()
        {
            base.Initialize();
            LimitPrizeManager.Ins.AddHandler(LimitPrizeType.LIMIT_PRIZE_TIME,this);
        }

        public override void Clean()
        {
            base.Clean();
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        
        public void OnLimitPrizeStart(params object[] datas)
        {

        }

        public void OnLimitPrizeEnd(params object[] datas)
        {
          
        }
        /// <summary>
        /// Any new feature that must refresh on limit-prize updates needs its request added to this
        /// list.
        /// </summary>
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            BaseRequester<SaleGiftRequester>.Ins.GetSaleData();
            BaseRequester<ChargeQueueRequester>.Ins.GetSaleData();
            BaseRequester<ExchangeShopRequester>.Ins.OnExchangeGetData();
            BaseRequester<AccumulativeRebateRequester>.Ins.OnChargeRebateInfoGet();
            BaseRequester<LuckDrawRequester>.Ins.GetInfo();
            BaseRequester<TopRankRequester>.Ins.Initialize();
            BaseRequester<MysteriousRequester>.Ins.Initialize();
            BaseRequester<ChargeFirstRequester>.Ins.GetInfo();
            BaseRequester<SeasonPermitRequester>.Ins.GetRefreshData();
            BaseRequester<FestiveSignRequester>.Ins.GetBoonAll();
            BaseRequester<FestiveTaskRequester>.Ins.GetInfo();
            BaseRequester<StorageRequester>.Ins.GetData();
            BaseRequester<AssistRequester>.Ins.GetData();
            ManagedSingleton<EntranceModule>.Ins.EntranceSend();
        }
    }
}
