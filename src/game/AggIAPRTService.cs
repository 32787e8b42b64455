/*
 * Runs in-app purchases through the TY SDK and confirms them over the RT connection. Init
 * subscribes to SC_OrderConfirmEvt. Pay creates a pending TaskCompletionSource before the SDK
 * purchase, and OnOrderCompleted resolves it when the server's confirmation arrives, with a
 * 30-second timeout. Each outcome (disconnected, start, fail, timeout, finish) is reported through
 * GEvent. GetOrderUnreceived and ConfirmOrders call the custom server over HTTP to list
 * delivered-but-unreceived orders and to mark them received.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using IngameDebugConsole;
using tysdk;
using asap.core;
using UnityEngine;
using System.Threading;
using UnityEngine.UI;
using GameCore;
using Newtonsoft.Json;


namespace game
{
    /// <summary>
    /// Rts cmd
    /// 
    /// CS_OrderConfirmMessage (DataBase)
    /// 
    /// SC_OrderConfirmEvt
    /// 
    /// 
    /// </summary>
    public class AggIAPRTService : IIAPService
    {
        /// <summary>
        /// Pending wait for the server's order confirmation. Pay sets it just before the SDK
        /// purchase; OnOrderCompleted, an SDK failure or Release clears it. Only one purchase can
        /// be awaited at a time, because a second Pay replaces the field.
        /// </summary>
        TaskCompletionSource<SC_OrderConfirmEvt> orderConfirmTask;
        
        /// <summary>
        /// Handle for the SC_OrderConfirmEvt subscription; disposing it stops OnOrderCompleted from
        /// being called.
        /// </summary>
        IDisposable orderCompletedDisposable;

        [Inject]
        public IUserService userService { get; set; }

        [Inject]
        public IConfig config { get; set; }

        const string payment = "google";

        [Inject]
        public IRTService rts { get; set; }

        [Inject]
        public ICustomServerMgr svr { get; set; }

        public void Init()
        {
            // Releasing first means calling Init again leaves a single subscription rather than
            // two.
            Release();

            orderCompletedDisposable = rts.OnEvent<SC_OrderConfirmEvt>(OnOrderCompleted);
            Debug.Log("[AggIAPService] inited SC_OrderConfirmEvt subscription");
        }

        public void Release()
        {
            orderCompletedDisposable?.Dispose();
            orderCompletedDisposable = null;
            orderConfirmTask = null;
        }

        void OnOrderCompleted(SC_OrderConfirmEvt evt)
        {
            Debug.Log($"[AggIAPService] OnOrderCompleted \r\n {evt}");

            // A confirmation that arrives while no purchase is pending is only logged and then
            // dropped.
            if (orderConfirmTask != null)
            {
                orderConfirmTask.TrySetResult(evt);
                // Clearing the field keeps a later event from being delivered to a task that has
                // already completed.
                orderConfirmTask = null;
            }
        }

        public async Task<IList<SKUDetail>> GetSKUs()
        {
            Debug.Log("[AggIAPService] GetSKUList fetch");
            var info = await TYSdkFacade.Instance.GetSKUList();
            // A non-zero SDK code yields null rather than an empty list, so callers must check for
            // null.
            if (info.code != 0)
            {
                Debug.LogWarning("[AggIAPService] GetSKUList Failed");
                return null;
            }

            Debug.Log($"[AggIAPService] GetSKUList Success prod Num {info.products.Count}");

            return info.products;
        }

        public async Task<PaymentInfo> Pay(Action<string> OnSuccessFromSdk, string replenishmentDataStr, SKUDetail sku, int count, float usdPrice, JObject extraPurcheInfo)
        {
           
            PaymentInfo payInfo = new PaymentInfo();
            // Disconnected path: it tries to reconnect but never starts a purchase in this call.
            if (!rts.IsConnected)
            {
                UIManager.ShowWaitingBlock("AggIAPService::Pay");

                try
                {
                    // A failed connect only hides the waiting block, and execution carries on to
                    // the analytics event below.
                    await rts.Connect();
                }
                catch
                {
                    UIManager.HideWaitingBlock("AggIAPService::Pay");
                }
                using (var gEvent = GEvent.TackEvent("recharge_state"))
                {
                    gEvent.AddContent("af_content_id", sku.ProdID).AddContent("af_price", usdPrice)
                        .AddContent("af_currency", sku.price_currency_code).AddContent("payment", payment)
                        .AddContent("payment_state", "disconnected").AddContent("af_quantity", count);

                    if (extraPurcheInfo != null)
                    {
                        foreach (var p in extraPurcheInfo)
                        {
                            gEvent.AddContent(p.Key, p.Value);
                        }
                    }
                }


                // After a fixed 3-second pause, the result is code "-1" even when Connect
                // succeeded, so the caller has to call Pay again to buy.
                await Awaiters.Seconds(3f);
                UIManager.HideWaitingBlock("AggIAPService::Pay");

                payInfo = new PaymentInfo()
                {
                    code = "-1",
                    msg = "连接失败"
                };
            }
            else
            {
                
                using (var gEvent = GEvent.TackEvent("recharge_state"))
                {
                    gEvent.AddContent("af_content_id", sku.ProdID).AddContent("af_price", usdPrice)
                        .AddContent("af_currency", sku.price_currency_code).AddContent("payment", payment)
                        .AddContent("payment_state", "start").AddContent("af_quantity", count);

                    if (extraPurcheInfo != null)
                    {
                        foreach (var p in extraPurcheInfo)
                        {
                            gEvent.AddContent(p.Key, p.Value);
                        }
                    }
                }

                // Payload passed to the SDK with the purchase. For example, usdPrice 4.99 and
                // count 2 give sum 9.98.
                var extra = new JObject();
                extra["ver"] = 1;
                extra["pfid"] = userService.UserId;
                extra["sum"] = usdPrice * count;
                extra["customData"] = replenishmentDataStr;

                // Created before the SDK call so a confirmation that arrives while the SDK call is
                // still awaited is not dropped by OnOrderCompleted.
                orderConfirmTask = new TaskCompletionSource<SC_OrderConfirmEvt>();


                payInfo = await TYSdkFacade.Instance.Pay(sku, count, usdPrice, extra);
                // On SDK failure, the pending wait is dropped and the SDK's PaymentInfo is
                // returned unchanged.
                if (!payInfo.isSuccessFromSdk)
                {
                    orderConfirmTask = null;

                    using (var gEvent = GEvent.TackEvent("recharge_state"))
                    {
                        gEvent.AddContent("af_content_id", sku.ProdID).AddContent("af_price", usdPrice)
                            .AddContent("af_currency", sku.price_currency_code).AddContent("payment", payment)
                            .AddContent("payment_state", "fail").AddContent("af_quantity", count);

                        if (extraPurcheInfo != null)
                        {
                            foreach (var p in extraPurcheInfo)
                            {
                                gEvent.AddContent(p.Key, p.Value);
                            }
                        }
                    }

                    return payInfo;
                }
                UIManager.ShowWaitingBlock("AggIAPService::Pay");

                Debug.Log("[AggIAPService] Pay sdk Success ");

                var cts = new CancellationTokenSource();

                try
                {
                    // After 30 seconds the token cancels the pending task. Awaiting a cancelled
                    // task throws TaskCanceledException, a subclass of OperationCanceledException,
                    // which the catch below handles as a timeout.
                    cts.CancelAfter(TimeSpan.FromSeconds(30.0));
                    cts.Token.Register(() => orderConfirmTask.SetCanceled());
                    await Awaiters.NextFrame;

                    var SC_OrderConfirmEvt = await orderConfirmTask.Task;
                    // Only a successful event that passes payInfo.Check with its order and product
                    // IDs leads to the server acknowledgement and the revenue event. Otherwise
                    // nothing is reported, and payInfo is returned as is.
                    if (SC_OrderConfirmEvt.isSuccess && payInfo.Check(SC_OrderConfirmEvt.orderId, SC_OrderConfirmEvt.productId))
                    {
                        //2021.12.10 CS_OrderConfirmMessage requested by server 
                        try
                        {
                            var result = await rts.Publish("CS_OrderConfirmMessage", userService.CustomId, SC_OrderConfirmEvt.orderId);
                            // A reply that is not "true" or "false" makes bool.Parse throw, which
                            // the catch below logs like a failed publish. Neither case stops the
                            // revenue event.
                            if ((result == null) || (!bool.Parse(result)))
                            {
                                Debug.LogWarning("[AggIAPService] CS_OrderConfirmMessage Failed");
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning($"[AggIAPService] Publish CS_OrderConfirmMessage Error {e}");
                        }

                        // The revenue event sends af_quantity 1 and puts the count into
                        // af_revenue. For example, ProdPrice 0.99 with count 3 gives 2.97.
                        using (var gEvent = GEvent.RevenueEvent())
                        {
                            gEvent.AddContent("af_content_id", sku.ProdID).AddContent("af_price", usdPrice)
                                .AddContent("af_currency", sku.price_currency_code).AddContent("payment", payment)
                                .AddContent("restore", false).AddContent("af_quantity", 1)
                                .AddContent("order_id", payInfo.orderId).AddContent("payment_state", "finish")
                                .AddContent("af_revenue", sku.ProdPrice * count);

                            if (extraPurcheInfo != null)
                            {
                                foreach (var p in extraPurcheInfo)
                                {
                                    gEvent.AddContent(p.Key, p.Value);
                                }
                            }
                        }
                    }
                }
                catch (OperationCanceledException e)
                {
                    Debug.LogWarning("[AggIAPService] Pay timeout");
                    JArray ary;
                    // The order ID is appended only when the UnConfirmedOrder key already exists;
                    // if the key is absent, nothing is stored here.
                    if (PlayerPrefs.HasKey("UnConfirmedOrder"))
                    {
                        ary = JArray.Parse(PlayerPrefs.GetString("UnConfirmedOrder"));
                        ary.Add(payInfo.orderId);
                        PlayerPrefs.SetString("UnConfirmedOrder", ary.ToString());
                        PlayerPrefs.Save();
                    }


                    using (var gEvent = GEvent.TackEvent("recharge_state"))
                    {
                        gEvent.AddContent("af_content_id", sku.ProdID).AddContent("af_price", usdPrice)
                            .AddContent("af_currency", sku.price_currency_code).AddContent("payment", payment)
                            .AddContent("payment_state", "timeout").AddContent("orderId", payInfo.orderId).AddContent("af_quantity", count);

                        if (extraPurcheInfo != null)
                        {
                            foreach (var p in extraPurcheInfo)
                            {
                                gEvent.AddContent(p.Key, p.Value);
                            }
                        }
                    }
                }
                finally
                {
                    // Disposing in finally releases the timer on every path, including when
                    // confirmation arrives before the timeout.
                    cts.Dispose();
                    cts = null;
                }

                // Reached after confirmation, after a rejected or mismatched event, or after a
                // timeout.
                UIManager.HideWaitingBlock("AggIAPService::Pay");
            }

            return payInfo;
        }

        /// <summary>
        /// Fetch the unconfirmed order. 
        /// </summary>
        public async Task<Dictionary<string, string>> GetOrderUnreceived()
        {
            // customData = true is sent together with the SDK user ID to ask for orders not yet
            // received.
            var cs_order = new CS_OrderUnreceived();

            cs_order.sdkUserId = userService.CustomId;
            cs_order.customData = true;

            var data = cs_order.ToJson();

            var ret = await this.svr.CustomServerPost("order/unreceive", data, "application/json");
            // An empty reply or "[]" means there are no orders, and an empty dictionary is
            // returned.
            if (string.IsNullOrEmpty(ret) || ret == "[]")
            {
                return new Dictionary<string, string>();
            }

            var obj = JsonConvert.DeserializeObject<SC_OrderUnreceived>(ret);
            // The orders map can still be null if the reply deserializes to null or has no orders
            // field.
            return obj?.orders;
        }

        public async Task<bool> ConfirmOrders(List<string> orderIDs)
        {
            // A null or empty list is rejected without any server call.
            if ((orderIDs== null )||(orderIDs.Count == 0))
            {
                return false;
            }

            var cs_order = new CS_OrdersConfirmEvt();
            cs_order.orderIds = orderIDs;
            cs_order.sdkUserId = userService.CustomId;

            var data = cs_order.ToJson();

            var ret = await this.svr.CustomServerPost("order/receiveorders", data, "application/json");

            // An empty reply, "[]", or text that bool.TryParse rejects gives false; any reply that
            // parses as a boolean gives true.
            if (string.IsNullOrEmpty(ret) || ret == "[]" || (!bool.TryParse(ret, out bool result)))
            {
                return false;
            }
            return true;
        }

    }
}
