/*
 * Holds the SaleDataCache list for sale gift packages. It asks the server for sale data again on
 * each daily reset and on each SALE limit-prize update. Windows look up caches by id through
 * GetSaleDataCache. Dispose clears each cache's red-dot registration marks, so a later RegiseHD
 * registers those nodes afresh.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using Proto;

namespace HotUpdate.Play
{
    public class EntrancePackageData : DataSingleton<EntrancePackageData>, LimitPrizeHandler
    {
        public List<SaleDataCache> Data = new List<SaleDataCache>();

        public override void Initialize()
        {
            base.Initialize();
            
            // Paired with the RemoveEvent in Dispose, which stops the daily-reset re-request.
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, GetSaleData);
            Singleton<LimitPrizeManager>.Ins.AddHandler(LimitPrizeType.SALE, this);
        }

        public override void Dispose()
        {
            foreach (var keyName in Data)
            {
                keyName.HDInit.Clear();
            }
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, GetSaleData);
            
            base.Dispose();
        }

        /// <summary>
        /// Linear search that returns the first cache whose id matches, or null when the list is
        /// empty or nothing matches.
        /// </summary>
        public SaleDataCache GetSaleDataCache(int id)
        {
            if (Data.Count == 0)
            {
                return null;
            }

            foreach (var i in Data)
            {
                if (i.id == id)
                {
                    return i;
                }
            }

            return null;
        }
        
        public override void Clean() {
            base.Clean();
        }

        public void OnLimitPrizeStart(params object[] datas)
        {
        }

        public void OnLimitPrizeEnd(params object[] datas)
        {
        }

        /// <summary>
        /// Start and end are ignored; only an update triggers a fresh sale data request.
        /// </summary>
        public void OnLimitPrizeUpdate(params object[] datas)
        {
            GetSaleData();
        }

        //////////////////////////////////////////////// 网络相关 ////////////////////////////
        public void GetSaleData()
        {
            BaseRequester<SaleGiftRequester>.Ins.GetSaleData();
        }
    }
}
