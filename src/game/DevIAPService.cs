/*
 * Implements IIAPService without contacting any payment backend. The SKU list is built from the
 * IAP item config table, Pay reports code "0", there are no unreceived orders, and ConfirmOrders
 * returns false. Each of the four async methods awaits Awaiters.NextFrame before returning, so
 * callers still get an asynchronous completion. Init subscribes to order-confirm events on the
 * injected rts service and keeps the handle so Release can dispose it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using asap.core;
using cfg;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using tysdk;
using UnityEngine;
using Object = UnityEngine.Object;

namespace game
{
    public class DevIAPService : IIAPService
    {
        [Inject]
        public IRTService rts { get; set; }
        
        public async Task<IList<SKUDetail>> GetSKUs()
        {
            // For each config row, the SKU takes ProductId1 as its product id and the row ID as
            // its title. Its price is "US$" plus PaymentAmount, so an amount of 4.99 becomes
            // "US$4.99".
            var itemList = asap.core.GContext.container.Resolve<Tables>().TbIAPItemList.DataList;
            List<SKUDetail> datas = new List<SKUDetail>();
            foreach (var item in itemList)
            {
                datas.Add(new SKUDetail()
                {
                    productId = item.ProductId1,
                    title = item.ID.ToString(),
                    price =  $"US${item.PaymentAmount}",
                });
            }
            await Awaiters.NextFrame;
            return datas;
        }

        public async Task<PaymentInfo> Pay(Action<string> OnSuccessFromSdk, string replenishmentDataStr, SKUDetail sku, int count,
            float usdPrice, JObject extraPurcheInfo)
        {
            await Awaiters.NextFrame;
            // Every argument is ignored, and the purchase callback is never invoked.
            return new PaymentInfo() { code = "0", };
        }

        public void Release()
        {
            // The null check makes Release harmless before Init or when called twice. Clearing the
            // field prevents the same subscription from being disposed a second time.
            disposable?.Dispose();
            disposable = null;
        }

        private IDisposable disposable;
        public void Init()
        {
            // Dropping any earlier subscription first means repeated Init calls never stack
            // duplicate event handlers.
            Release();
            // rts must already be injected when Init runs. The returned handle is what Release
            // disposes to unsubscribe.
            disposable = rts.OnEvent<SC_OrderConfirmEvt>(OnOrderCompleted);
        }

        public async Task<Dictionary<string, string>> GetOrderUnreceived()
        {
            await Awaiters.NextFrame;
            return new Dictionary<string, string>();
        }
        
        void OnOrderCompleted(SC_OrderConfirmEvt evt)
        {
            Debug.Log($"[AggIAPService] OnOrderCompleted \r\n {evt}");
        }

        public async Task<bool> ConfirmOrders(List<string> orderIDs)
        {
            await Awaiters.NextFrame;
            return false;
        }
    }
}
