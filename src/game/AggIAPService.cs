/*
 * Runs in-app purchases through the TYSdkFacade SDK and then confirms them with an order server.
 * Every server-facing flow first calls BeforePurch to download the per-platform purchase config,
 * then reaches the order server through IAPPost. IAPPost goes either through the injected
 * custom-server manager or posts directly using the config's URL and key. Pay drives a whole
 * purchase: config check, SDK payment, polling in WaitForSvrOrder until the server sees the order,
 * then ConfirmOrder, with analytics events sent at each stage. GetOrderUnreceived and
 * ConfirmOrders let callers collect and acknowledge paid orders not yet received.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using asap.core;
using GameCore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using tysdk;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace game
{
    public class AggIAPService : IIAPService
    {
        
        /// <summary>
        /// Shape of the downloaded purchase config, filled by JsonConvert: Active gates Pay, while
        /// OrderSvrUrl and FuncKey are read by IAPPost.
        /// </summary>
        private class IAPConfig 
        {
            public bool Active
            {
                get;
                set;
            }
            public string OrderSvrUrl
            {
                get;
                set;
            }
            public string FuncKey
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Reported as the "payment" field in both recharge and revenue analytics events.
        /// </summary>
        private const string payment = "google";
        [Inject]
        public IUserService userService { get; set; }
        [Inject]
        public IConfig config { get; set; }
        [Inject]
        public ICustomServerMgr svr { get; set; }
        
        public void Init() { }
        public void Release() { }

        /// <summary>
        /// Downloads and parses the purchase config, returning null on any failure so every caller
        /// can treat null as "config unavailable".
        /// </summary>
        private async Task<IAPConfig> BeforePurch()
        {
            var prefixUrl = config.Get("StaticResURL", "https://cdn.example/assetbundle/{0}");
            var url = default(string);
            bool encrypted = false;
            // Only when StaticResURL still equals the built-in format is the file fetched from it
            // and treated as encrypted; for RuntimePlatform.Android the file name becomes
            // "Androidiapcfg.json".
            if (prefixUrl == "https://cdn.example/assetbundle/{0}")
            {
                url = string.Format(prefixUrl, string.Format("{0}iapcfg.json", Application.platform));
                encrypted = true;
            }
            else
            {
                // A custom StaticResURL is expected to contain VersionTool.PackVer, which is
                // swapped for the file name; if it is absent the URL is unchanged and the download
                // or parse fails into the catch.
                url = prefixUrl.Replace(VersionTool.PackVer, string.Format("{0}iapcfg.json", Application.platform));
            }
            
            try
            {
                UnityEngine.Debug.Log($"[AggIAPService] BeforePurch {url}");
                var httpClient = new HttpClient();
                httpClient.Timeout = TimeSpan.FromSeconds(10);
                var decryptKey = "KEY_HERE";
                var contentString = await httpClient.GetStringAsync(url);
                if(encrypted)
                {
                    // The body is Base64 of DES ciphertext, decrypted with the same ASCII bytes as
                    // key and IV under the provider's default CBC mode with PKCS7 padding; DES
                    // needs exactly eight key bytes, otherwise the setter throws and null is
                    // returned.
                    var des = new DESCryptoServiceProvider();
                    des.Key = Encoding.ASCII.GetBytes(decryptKey);
                    des.IV = Encoding.ASCII.GetBytes(decryptKey);
                    var ICryptoTransform = des.CreateDecryptor(des.Key, des.IV);
                    var base64Data = Convert.FromBase64String(contentString);
                    byte[] utf8Data = ICryptoTransform.TransformFinalBlock(base64Data, 0, base64Data.Length);
                    contentString = Encoding.UTF8.GetString(utf8Data);
                }
                return JsonConvert.DeserializeObject<IAPConfig>(contentString);
            }
            catch
            {
                return null;
            }
        }

        public async Task<IList<SKUDetail>> GetSKUs()
        {
            Debug.Log("[AggIAPService] GetSKUList fetch");
            var res = await TYSdkFacade.Instance.GetSKUList();
            // A non-zero SDK code yields null rather than an empty list, so callers must
            // null-check.
            if (res.code != 0)
            {
                Debug.LogWarning("[AggIAPService] GetSKUList Failed");
                return null;
            }
            Debug.Log($"[AggIAPService] GetSKUList Success prod Num {res.products.Count}");
            
            return res.products;
        }

        /// <summary>
        /// Blocks input with a waiting UI for the whole flow and returns the SDK's PaymentInfo,
        /// with code overwritten by ConfirmOrder when final delivery fails.
        /// </summary>
        public async Task<PaymentInfo> Pay(Action<string> OnSuccessFromSdk, string replenishmentDataStr, SKUDetail sku, int count, float usdPrice, JObject extraPurcheInfo)
        {
            await Awaiters.NextFrame;
            UIManager.ShowWaitingBlock("AggIAPService::Pay", null, 1500, 10000);
            
            await Awaiters.NextFrame; //wait a frame so waiting ui to show
            var iapCfg = await BeforePurch();
            if (iapCfg == null)
            {
                Debug.LogWarning("Fetch iap cfg fail");
                UIManager.HideWaitingBlock("AggIAPService::Pay");
                
                SendRechargeEvent(sku, usdPrice, "iapcfg_fail", extraPurcheInfo, count);                
                // Code "10002" means the config could not be fetched and "10001" that purchasing
                // is switched off; both return before keepAlive is set, so nothing needs
                // resetting.
                return new PaymentInfo { code = "10002" };
            }

            if (!iapCfg.Active)
            {
                UIManager.HideWaitingBlock("AggIAPService::Pay");
                return new PaymentInfo { code = "10001" };                
            }

            RTServiceBgFgManager.keepAlive = true;
            SendRechargeEvent(sku, usdPrice, "start", extraPurcheInfo, count);

            var sdkExtendData = new JObject();
            // Extension data sent with the SDK payment; "sum" is the total, e.g. usdPrice 4.99 and
            // count 2 give 9.98.
            sdkExtendData["ver"] = 3;
            sdkExtendData["pfid"] = this.userService.UserId;
            sdkExtendData["sum"] = usdPrice * count;
            sdkExtendData["customData"] = replenishmentDataStr;
            var paymentInfo = await TYSdkFacade.Instance.Pay(sku, count, usdPrice, sdkExtendData);
            if (paymentInfo.isSuccessFromSdk)
            {
                // The caller hears about the SDK order id before the server has confirmed it, so
                // the callback must tolerate a later timeout or check failure.
                OnSuccessFromSdk(paymentInfo.orderId);
                await WaitForSvrOrder(paymentInfo, sku, usdPrice, count, extraPurcheInfo, iapCfg);
            }
            else
            {
                SendRechargeEvent(sku, usdPrice, "fail", extraPurcheInfo, count);
            }

            // Final receipt is attempted only when paymentInfo reports success after the server
            // polling.
            if(paymentInfo.isSuccess) await ConfirmOrder(paymentInfo, iapCfg);

            UIManager.HideWaitingBlock("AggIAPService::Pay");

            RTServiceBgFgManager.keepAlive = false;

            return paymentInfo;
        }

        /// <summary>
        /// Polls the "csconfirm" route until the server reports the order; on success it checks the
        /// returned order and product ids against the payment and sends either a revenue event or a
        /// "checkfail" recharge event.
        /// </summary>
        private async Task WaitForSvrOrder(PaymentInfo paymentInfo, SKUDetail sku, float usdPrice,int count, JObject extraPurcheInfo, IAPConfig iapCfg)
        {
            Debug.Log("[AggIAPService] WaitForSvrOrder");
            // The first poll starts two seconds after the SDK returns, and the 50-second budget is
            // measured only from after this delay.
            await Awaiters.Seconds(2);
            var start = ZZTimeHelper.UtcNow();
            var confirmEvt = new CS_OrderConfirmEvt {orderId = paymentInfo.orderId, sdkUserId = userService.CustomId}.ToJson();
            while (true)
            {
                var respon = await IAPPost("csconfirm", iapCfg, confirmEvt);
                Debug.Log("[AggIAPService] WaitForSvrOrder request done");
                if (!string.IsNullOrEmpty(respon))
                {
                    Debug.Log("[AggIAPService] WaitForSvrOrder respon " + respon);
                    var data = JsonConvert.DeserializeObject<SC_OrderConfirmEvt>(respon);
                    if (data.isSuccess)
                    {
                        if (paymentInfo.Check(data.orderId, data.productId)) this.SendRevenueEvent(sku, usdPrice, paymentInfo.orderId, extraPurcheInfo, count);
                        else Send("checkfail");
                        break;
                    }
                }
                else
                {
                    Debug.Log("[AggIAPService] WaitForSvrOrder request error");
                }

                await Awaiters.Seconds(2);
                // With two-second gaps plus up to ten seconds per direct request, the number of
                // polls varies; once more than 50 seconds have passed a "timeout" event is sent
                // and the loop ends.
                if (ZZTimeHelper.UtcNow() - start > TimeSpan.FromSeconds(50))
                {
                    Send("timeout");
                    Debug.Log("[AggIAPService] WaitForSvrOrder timeout");
                    break;
                }
                else
                {
                    Debug.Log("[AggIAPService] WaitForSvrOrder retry");
                }
            }

            void Send(string stage)
            {
                this.SendRechargeEvent(sku, usdPrice, stage, extraPurcheInfo, paymentInfo.count);
            }
        }

        /// <summary>
        /// Makes up to three "receive" calls and stops at the first reply that parses as true; e.g.
        /// replies "false" then "True" stop after the second call.
        /// </summary>
        private async Task ConfirmOrder(PaymentInfo paymentInfo, IAPConfig iapCfg)
        {
            var confirmEvt = new CS_OrderConfirmEvt {orderId = paymentInfo.orderId, sdkUserId = userService.CustomId}.ToJson();
            var count = 3;
            var success = false;
            while (count > 0)
            {
                count--;
                if (bool.TryParse(await IAPPost("receive", iapCfg, confirmEvt), out success) && success)
                {
                    break;
                }
            }
            
            // TryParse leaves success false on unparsable replies, so three failed or non-true
            // replies mark the payment with code "10000".
            if (!success)
            {
                paymentInfo.code = "10000";
            }
        }

        /// <summary>
        /// Returns the server's unreceived orders; a missing config, empty reply or "[]" all give
        /// an empty dictionary, while a reply that deserializes to null gives null.
        /// </summary>
        public async Task<Dictionary<string, string>> GetOrderUnreceived()
        {
            var iapCfg = await BeforePurch();
            if (iapCfg == null)
            {
                Debug.LogError("Fetch iap cfg fail, on get unreceive order ");
                return new Dictionary<string, string>();
            }
            var unreceivedReq =  new CS_OrderUnreceived
            {
                sdkUserId = userService.CustomId,
                customData = true
            };
            
            var reconnectResp = await IAPPost("unreceive", iapCfg, unreceivedReq.ToJson());
            if (string.IsNullOrEmpty(reconnectResp) || reconnectResp == "[]")
            {
                return new Dictionary<string, string>();
            }
                
            return JsonConvert.DeserializeObject<SC_OrderUnreceived>(reconnectResp)?.orders;
        }
        
        /// <summary>
        /// Acknowledges several orders in one call; empty input or a missing config return false
        /// without a request.
        /// </summary>
        public async Task<bool> ConfirmOrders(List<string> orderIDs)
        {
            if (orderIDs == null || orderIDs.Count == 0)
            {
                return false;
            }
            
            var confirmEvt = new CS_OrdersConfirmEvt { orderIds = orderIDs, sdkUserId = userService.CustomId }.ToJson();
            var iapCfg = await BeforePurch();
            if (iapCfg == null)
            {
                return false;
            }
            
            var receiveReplyRaw = await IAPPost("receiveorders", iapCfg, confirmEvt);
            
            // Success needs a reply that is non-empty, not "[]" and parses as a boolean; the
            // parsed value itself is discarded.
            if (string.IsNullOrEmpty(receiveReplyRaw) || receiveReplyRaw == "[]" || !bool.TryParse(receiveReplyRaw, out _))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Emits a "recharge_state" event tagged with the given stage; entries from extraPurcheInfo
        /// are added after the fixed fields.
        /// </summary>
        private void SendRechargeEvent(SKUDetail sku, float usdPrice, string state, JObject extraPurcheInfo, int count = 1)
        {
            using (var e = GEvent.TackEvent("recharge_state", false))
            {
                e.AddContent("af_content_id", sku.ProdID)
                    .AddContent("af_price", usdPrice)
                    .AddContent("af_currency", sku.price_currency_code)
                    .AddContent("payment", payment)
                    .AddContent("payment_state", state)
                    .AddContent("af_quantity", count);
                if (extraPurcheInfo != null)
                {
                    foreach (var kv in extraPurcheInfo)
                    {
                        e.AddContent(kv.Key, kv.Value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Emits the revenue event after server confirmation; af_revenue is ProdPrice times count,
        /// e.g. 4.99 and 3 give 14.97, while af_quantity is fixed at 1.
        /// </summary>
        private void SendRevenueEvent(SKUDetail sku, float usdPrice, string orderId, JObject extraPurcheInfo, int count = 1)
        {
            using (var e = GEvent.RevenueEvent())
            {
                e.AddContent("af_content_id", sku.ProdID)
                    .AddContent("af_price", usdPrice)
                    .AddContent("af_currency", sku.price_currency_code)
                    .AddContent("payment", payment)
                    .AddContent("af_quantity", 1)
                    .AddContent("order_id", orderId)
                    .AddContent("restore", false)
                    .AddContent("payment_state", "finish")
                    .AddContent("af_revenue", sku.ProdPrice * count);
                if (extraPurcheInfo != null)
                {
                    foreach (var kv in extraPurcheInfo)
                    {
                        e.AddContent(kv.Key, kv.Value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Posts to an order route and returns the response body, or null on a non-200 status or
        /// exception so callers only test for null or empty.
        /// </summary>
        private async Task<string> IAPPost(string route, IAPConfig iapCfg, string bodyString)
        {
            var eventAPI = config.Get("EventApiURL", iapCfg.OrderSvrUrl);
            // OrderSvrUrl is both the default passed to Get and the comparison value, so when
            // EventApiURL matches it the request goes through the custom-server manager under
            // "order/" plus the route.
            if (eventAPI == iapCfg.OrderSvrUrl)
            {
                return await svr.CustomServerPost("order/" + route, bodyString, "application/json");                
            }
            
            var httpClient = new HttpClient();
            // The route is resolved relative to BaseAddress by standard Uri rules, so a base
            // ending in "/api/" plus "receive" gives "/api/receive", while a base without the
            // trailing slash loses its last segment.
            httpClient.BaseAddress = new Uri(iapCfg.OrderSvrUrl);
            httpClient.Timeout = TimeSpan.FromSeconds(10);
            httpClient.DefaultRequestHeaders.Add("x-functions-key", iapCfg.FuncKey);
            try
            {
                var httpContent = new StringContent(bodyString, Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(route, httpContent);
                // The body is read before the status check, but on a non-200 status it is
                // discarded and only the status is logged.
                var result = await response.Content.ReadAsStringAsync();
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    Debug.LogError($"iap post fail {response.StatusCode}");
                    return null;
                }
                
                return result;
            }
            catch (Exception e)
            {
                Debug.LogError("iap post fail "+e.Message);
                return null;
            }
        }
    }
}
