using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using tysdk;

namespace game
{
    /// <summary>In-app purchases: the store's products, paying for one, and the paid orders not yet delivered.</summary>
    public interface IIAPService
    {
        void Init();
        void Release();
        Task<IList<SKUDetail>> GetSKUs();
        Task<PaymentInfo> Pay(Action<string> OnSuccessFromSdk, string replenishmentDataStr, SKUDetail sku, int count, float usdPrice, JObject extraPurcheInfo);
        Task<Dictionary<string, string>> GetOrderUnreceived();
        Task<bool> ConfirmOrders(List<string> orderIDs);
    }
}
