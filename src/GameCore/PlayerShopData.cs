/*
 * Keeps the player's shop-side state: wheel tickets and vouchers, money purchase history, daily,
 * lifetime and gift buy counters, chain pack progress, ad-watch counters, the VIP ad pack and
 * wheel ad steps, and the six diamond shop slots. InitData must run first to restore saved values
 * from a map of user-data keys to strings, mostly JSON. Init then loads config rows, runs the
 * day-based resets, evaluates chain packs, subscribes to condition and price events and starts the
 * SKU fetch. A purchase goes through OnBuy, which pays with vouchers or real money and hands
 * success to BuySuccess to grant items, VIP points and per-type counters. Orders paid but not
 * granted are fetched, confirmed and granted by GetReplenishmentData, ReleaseReplenishment and
 * ReleaseReplenishmentData, in that order, and most changes write their key back through
 * PlayFabMgr.Instance.UpdateUserDataValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using asap.core;
using CodeStage.AntiCheat.ObscuredTypes;
using game;
using LitJson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using tysdk;
using UniRx;
using UnityEngine;
using Random = UnityEngine.Random;

namespace GameCore
{
    public class PlayerShopData : IDisposable
    {
        /// <summary>
        /// Store price details keyed by product key, filled by GetSKUs with the leading currency
        /// letters stripped from price; OnBuy can take real money for an item only when its
        /// ProductId1 is found here.
        /// </summary>
        private Dictionary<string, SKUDetail> SKUDetailDataMap = new Dictionary<string, SKUDetail>();
        public const int freeRefreshTime = 8;

        /// <summary>
        /// Latest list returned by IAPService.GetSKUs; its objects are the same ones placed in
        /// SKUDetailDataMap, so the stripped price also shows here.
        /// </summary>
        private IList<SKUDetail> SKUDetails;

        /// <summary>
        /// Starts empty and is replaced by the config table's map in Init, so
        /// TbPackManagerGetOrDefault returns null for every id until Init has run.
        /// </summary>
        Dictionary<int, cfg.ShopPackManager> PackManagerMap = new Dictionary<int, cfg.ShopPackManager>();
        List<cfg.ShopPackManager> PackManagerataList = new List<cfg.ShopPackManager>();

        /// <summary>
        /// Index 0 holds the running total of real-money amounts paid; every later entry is the ID
        /// of one IAP item bought with money. After buying 4.99 and then 9.99 it reads [14.98,
        /// firstID, secondID].
        /// </summary>
        private List<float> buyData = new List<float>();

        /// <summary>
        /// Today's buy counts keyed by pack id as a string; the reserved key "0" holds the day of
        /// year of the last reset, which InitShopPackData compares against today.
        /// </summary>
        public Dictionary<string, int> shopPackDailyBuyCount = new Dictionary<string, int>();
        /// <summary>
        /// Lifetime buy counts by pack id; the daily reset in InitShopPackData leaves it alone, and
        /// the BuyPack chain condition reads it.
        /// </summary>
        public Dictionary<int, int> shopAllPackBuyCount = new Dictionary<int, int>();
        /// <summary>
        /// Gift buy counts, keyed by shop token id when counted from the SDK confirmation and by
        /// the token row's IAPID when counted from BuySuccess.
        /// </summary>
        public Dictionary<int, int> shopGiftBuyCount = new Dictionary<int, int>();

        /// <summary>
        /// Orders decoded from replenishmentDataStrs by ReleaseReplenishment and granted by
        /// ReleaseReplenishmentData; stays empty if the order confirmation fails.
        /// </summary>
        private List<ReplenishmentData> ReplenishmentDatas = new List<ReplenishmentData>();
        /// <summary>
        /// Raw unreceived orders from IAPService, keyed by order id with the ReplenishmentData JSON
        /// written by OnBuy as the value.
        /// </summary>
        private Dictionary<string, string> replenishmentDataStrs = new Dictionary<string, string>();
        
        public int shopTipforUnlocked;
        public int vipTipforUnlocked;

        /// <summary>The VIP level and points before the last purchase's points (the reward popup animates from them).</summary>
        public VipChangeData vipChangeData;

        /// <summary>
        /// Row of the chain pack now on offer, or null when none is active or every step of it has
        /// been bought.
        /// </summary>
        public cfg.ShopPackManager chainPackM;
        public bool IsShopTopOpen;
        public bool IsVIPOpen;
        public bool IsShopOpen;
        private DateTime CreateTime;
        
        [Inject]
        public cfg.Tables _tables { get; set; }
        [Inject]
        public game.IIAPService IAPService { get; set; }
        
        //抽奖
        public ObscuredInt TurntableCoupon { get; private set; }

        /// <summary>
        /// Spent before real money in OnBuy whenever the balance covers the item's CostToken.
        /// </summary>
        public ObscuredInt Voucher { get; private set; }

        public readonly BlackFridayCouponData CouponData = new BlackFridayCouponData();

        /// <summary>
        /// Each saved key is optional and a missing key keeps the field's default. Tickets are
        /// first set to the configured starting amount so a player with no saved "TurntableRoll"
        /// gets it. A null or empty map returns right after that step. Int32.Parse and
        /// DateTime.Parse throw on malformed saved text, and _tables must already be injected.
        /// </summary>
        public void InitData(Dictionary<string, string> userDatas)
        {
            InitTurntableRoll(_tables.TbGlobalConfig.InitWheelTicket);
            if (userDatas == null || userDatas.Count < 1)
                return;
            if (userDatas.TryGetValue("ShopPackBuyCount", out var userData))
                shopPackDailyBuyCount = JsonConvert.DeserializeObject<Dictionary<string, int>>(userData);
            if (userDatas.TryGetValue("ShopAllPackBuyCount", out userData))
                shopAllPackBuyCount = JsonConvert.DeserializeObject<Dictionary<int,int>>(userData); 
            if (userDatas.TryGetValue("ShopGiftBuyCount", out userData))
                shopGiftBuyCount = JsonConvert.DeserializeObject<Dictionary<int,int>>(userData);
            if (userDatas.TryGetValue("TurntableRoll", out userData))
                InitTurntableRoll(GlobalUtils.TryParseInt(userData));
            if (userDatas.TryGetValue("Voucher", out userData))
                InitVoucher(GlobalUtils.TryParseInt(userData));
            if (userDatas.TryGetValue("ChainPackData", out userData))
                SetChainPackData(JsonConvert.DeserializeObject<DailySignEvent>(userData));
            if (userDatas.TryGetValue("VIPAdPackData", out userData))
                SetVIPAdPackData(JsonConvert.DeserializeObject<AdvertData>(userData));
            if (userDatas.TryGetValue("TurntableAdData", out userData))
                TurntableAdData = JsonConvert.DeserializeObject<DailySignEvent>(userData);
            if (userDatas.TryGetValue("BuyData", out userData))
                buyData = JsonConvert.DeserializeObject<List<float>>(userData);
            if (userDatas.TryGetValue("AdvertAllCount", out userData))
                InitAdvertCount(userData);
            if (userDatas.TryGetValue("DiamondShopRefreshCount", out userData))
                _diamondShopRefreshCount = Int32.Parse(userData);
            if (userDatas.TryGetValue("DiamondShopRefreshTime", out userData))
                _diamondShopRefreshTime = DateTime.Parse(userData);
            if (userDatas.TryGetValue("DiamondShopItemRecords", out userData))
                _diamondShopItemRecords = JsonConvert.DeserializeObject<Dictionary<int, ItemShopRecord>>(userData);
            if (userDatas.TryGetValue("BlackFridayCouponDate", out userData))
                CouponData.LoadData(userData);
        }
        
        /// <summary>
        /// Returns the running total from buyData[0], or 0 before any real-money purchase.
        /// </summary>
        public float GetBuyPaymentAmount()
        {
            if (buyData.Count > 0)
                return buyData[0];
            return 0;
        }

        /// <summary>
        /// Adds tickets (a negative value removes them), refreshes the wheel red point and saves
        /// "TurntableRoll".
        /// </summary>
        public void AddTurntableCoupon(int value)
        {
            TurntableCoupon += value;
            TurntableRed();
            PlayFabMgr.Instance.UpdateUserDataValue("TurntableRoll", TurntableCoupon.ToString());
        }

        // 抽奖
        public void RewardTurntableRoll(int value,bool remote = true)
        {
            GContext.Publish(new ConditionTypeEvent(){type = cfg.ConditionType.ConusumeTicketCount, count = value});
            TurntableCoupon -= value;
            TurntableRed();
            SetTurntableMag();
            //埋点-代币消耗-抽奖
            using(GEvent.GameEvent("item_change", false)
                .AddContent("item_id", 1004)
                .AddContent("state_info", "cost")
                .AddContent("change_num", value))
            {
            }
            PlayFabMgr.Instance.UpdateUserDataValue("TurntableRoll", TurntableCoupon.ToString(), remote);
        }

        /// <summary>
        /// Multipliers of the tier picked by SetTurntableMag; it stays null until SetTurntableMag
        /// finds a tier, so OnClickMag, GetCurMaxTurntableMag and IsMaxMagnification need that call
        /// first.
        /// </summary>
        private List<int> _wheelMagnificationList;

        private cfg.WheelMagnification _wheelMagnification;
        private int _multiplierIndex = 0;
        /// <summary>
        /// Walks the rows from last to first and takes the first row whose SurpassThisCoin the
        /// ticket balance reaches, so rows are expected in rising threshold order. With thresholds
        /// 0, 50 and 200 and 120 tickets, the 50 row is chosen. If no row matches, the previous
        /// tier is kept.
        /// </summary>
        public void SetTurntableMag()
        {
            var list = _tables.TbWheelMagnification.DataList;
            for (int i = list.Count-1; i >= 0; i--)
            {
                if ((int)TurntableCoupon >= list[i].SurpassThisCoin)
                {
                    _wheelMagnificationList = list[i].WheelMagnificationList;
                    _wheelMagnification = list[i];
                    return;
                }
            }
        }

        /// <summary>
        /// Steps to the next multiplier of the current tier and wraps to the first one past the
        /// end, sending a light-impact vibration on wrap and a selection vibration otherwise. With
        /// [1, 2, 5] and index 2, a click wraps to index 0 and returns 1.
        /// </summary>
        public int OnClickMag()
        {
            _multiplierIndex++;
            if (_multiplierIndex >= _wheelMagnificationList.Count)
            {
                _multiplierIndex = 0;
                GContext.Publish(new VibrationData(HapticTypes.LightImpact));
            }
            else
            {
                GContext.Publish(new VibrationData(HapticTypes.Selection));
            }
            return _wheelMagnificationList[_multiplierIndex];
        }

        /// <summary>
        /// Reads the current index from the last table row's list, not from the selected tier, so
        /// the index must also be in range for that row.
        /// </summary>
        public int GetTurntableMag()
        {
            var list = _tables.TbWheelMagnification.DataList;
            return list[list.Count-1].WheelMagnificationList[_multiplierIndex];
        }

        /// <summary>
        /// Picks the largest multiplier in the current tier that the ticket balance can cover and
        /// moves the index to it. With [1, 2, 5] and 3 tickets, 5 fails and 2 passes, giving index
        /// 1 and result 2. When even the first entry is too high, the index becomes 0 and the
        /// literal 1 is returned.
        /// </summary>
        public int GetCurMaxTurntableMag(int multiplier)
        {
            for (int i = _wheelMagnificationList.Count-1; i >= 0; i--)
            {
                if ((int)TurntableCoupon >= _wheelMagnificationList[i])
                {
                    _multiplierIndex = i;
                    return _wheelMagnificationList[i];
                }
            }

            _multiplierIndex = 0;
            
            return 1;
        }

        /// <summary>
        /// True when the index sits on the last multiplier of the current tier.
        /// </summary>
        public bool IsMaxMagnification()
        {
            return _multiplierIndex >= _wheelMagnificationList.Count - 1;
        }

        /// <summary>
        /// Adds vouchers (negative removes) and saves "Voucher" at once.
        /// </summary>
        public void AddVoucher(int value)
        {
            Voucher += value;
            PlayFabMgr.Instance.UpdateUserDataValue("Voucher", Voucher.ToString(), true);
        }

        /// <summary>
        /// The order matters: the pack map must exist before InitShopPackData, ClearAdvertCount and
        /// SetEvent look up rows. Subscriptions are made only while disposables is null, so calling
        /// Init again does not subscribe twice unless Dispose ran in between. GetSKUs is started
        /// without awaiting, so prices can arrive after Init returns.
        /// </summary>
        public void Init()
        {
            PackManagerMap = _tables.TbShopPackManager.DataMap;
            PackManagerataList = _tables.TbShopPackManager.DataList;
            
            CreateTime = GContext.container.Resolve<IUserService>().CreateTime;
            InitShopPackData();
            
            ClearAdvertCount();
            SetEvent(3);
            if (disposables == null)
            {
                disposables = new CompositeDisposable();
                GContext.OnEvent<ConditionTypeEvent>().Subscribe(UpdateTriggerPackData).AddTo(disposables);
                GContext.OnEvent<SKUDetailDataEvent>().Subscribe(GetIAPPrice).AddTo(disposables);
            }
            GetSKUs();
        }
        
        /// <summary>
        /// Drops the leading run of capital letters, so "US$4.99" becomes "$4.99" and "USD 4.99"
        /// becomes " 4.99".
        /// </summary>
        private string RemoveCurrencyCode(string price)
        {
            return regex.Replace(price, string.Empty);
        }

        private static Regex regex = new Regex(@"^[A-Z]+");

        /// <summary>
        /// The caller cannot await this method. The map is cleared only after the fetch returns, so
        /// lookups made meanwhile still see the old entries. Only the first detail for a repeated
        /// ProdKey is kept, and its price text is rewritten in place on the SKUDetail object.
        /// </summary>
        public async void GetSKUs()
        {
            Debug.Log("[DataCenter.PlayerData] GetSKUList fetch");
            SKUDetails = await IAPService.GetSKUs();
            SKUDetailDataMap.Clear();

            if (SKUDetails != null && SKUDetails.Count > 0)
            {
                for (var i = 0; i < SKUDetails.Count; i++)
                {
                    if(!SKUDetailDataMap.ContainsKey(SKUDetails[i].ProdKey))
                    {
                        string price = SKUDetails[i].price;
                        SKUDetails[i].price = RemoveCurrencyCode(price);
                        SKUDetailDataMap.Add(SKUDetails[i].ProdKey, SKUDetails[i]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills the event's price for the UI: the store price when the product is known, otherwise
        /// "US$" plus the configured amount, and a localized text when the event carries no IAP
        /// row.
        /// </summary>
        private void GetIAPPrice(SKUDetailDataEvent data)
        {
            if (data.iap != null)
            {
                if (SKUDetailDataMap.TryGetValue(data.iap.ProductId1, out var SKUDetail))
                {
                    data.price = SKUDetail.price;
                }
                else
                {
                    data.price = $"US${data.iap.PaymentAmount}";
                }
            }
            else
            {
                data.price = LocalizationMgr.GetText("UI_TurntableInfoPopupPanel_10");
            }
        }
        
        /// <summary>
        /// Returns null for an id that is not in the map, including every id before Init.
        /// </summary>
        public cfg.ShopPackManager TbPackManagerGetOrDefault(int id)
        {
            if (!PackManagerMap.TryGetValue(id, out var table))
            {
                return null;
            }

            return table;
        }

        /// <summary>
        /// Forwards the event to TriggerPackData first, then re-checks every chain pack whose
        /// Condition equals the event type. The check uses the player's current level, fish count,
        /// guide state or lifetime pack count, not the event's count. Condition types outside the
        /// switch open the pack unconditionally, and Param[0] is parsed as an int except for
        /// CompleteGuide, where it is the guide key.
        /// </summary>
        private void UpdateTriggerPackData(ConditionTypeEvent conditionTypeEvent)
        {
            GContext.container.Resolve<TriggerPackData>().UpdateTriggerPackData(conditionTypeEvent);
            foreach (var item in _tables.TbShopPackManager.DataList)
            {
                if (item.PackType == (int)cfg.PackType.Chain &&
                    item.Condition == conditionTypeEvent.type)
                {
                    bool change = true;
                    switch (item.Condition)
                    {
                        case cfg.ConditionType.AccountLevel:
                            change = GContext.container.Resolve<PlayerData>().lv >= int.Parse(item.Param[0]);
                            break;
                        case cfg.ConditionType.GetFishCount:
                            change = GContext.container.Resolve<PlayerFishData>().GetAnglingCount() >= int.Parse(item.Param[0]);
                            break;
                        case cfg.ConditionType.CompleteGuide:
                            change = GContext.container.Resolve<GuideDataCenter>().GetIsFinish(item.Param[0]);
                            break;
                        case cfg.ConditionType.BuyPack:
                            change = shopAllPackBuyCount.GetValueOrDefault(int.Parse(item.Param[0])) > 0;
                            break;
                        default:
                            break;
                    }

                    if (change)
                    {
                        AddChainPack(item);
                    }
                }
            }
        }

        public void InitTurntableRoll(int value)
        {
            TurntableCoupon = value;
        }

        /// <summary>
        /// The wheel red point needs at least 10 tickets and at least the current level's cost,
        /// which falls back to 10 when no level is set. With cost 25 and 20 tickets it is off, and
        /// with cost 5 and 8 tickets it is also off because of the floor of 10.
        /// </summary>
        public void TurntableRed()
        {
            var level = GContext.container.Resolve<FishingEventData>().wheelLevel;
            int costTickets = 10;
            if (level != null)
                costTickets = level.CostNumber;
            RedPointManager.Instance.SetRedPointState("Home.Turntable", (int)TurntableCoupon >= 10 && !((int)TurntableCoupon < costTickets) && true);
        }

        public void InitVoucher(int value)
        {
            Voucher = value;
        }

        /// <summary>
        /// purchase_count is the number of the purchase being made: before the first money purchase
        /// buyData is empty and 1 is used, and before the nth one (n ≥ 2) buyData holds 1 + (n − 1)
        /// = n entries. Each gift item adds an item_&lt;id&gt; key with its count, and a repeated
        /// id keeps the last count.
        /// </summary>
        private JObject GenExtraPurcheData(int dropID, cfg.IAPItemList iAPItemList, List<ItemData> itemDataGift)
        {
            int count = buyData.Count;
            JObject extraData = new JObject();
            extraData["purchase_count"] = count == 0 ? 1 : count;
            extraData["trade_name"] = iAPItemList.TradeName;
            extraData["trade_type"] = iAPItemList.TradeType;
            extraData["usd_price"] = iAPItemList.PaymentAmount;
            extraData["iap_id"] = iAPItemList.ID;
            extraData["drop_id"] = dropID;
            if (itemDataGift != null)
            {
                for (int i = 0; i < itemDataGift.Count; i++)
                {
                    extraData[$"item_{itemDataGift[i].id}"] = itemDataGift[i].count;
                }
            }
            return extraData;
        }
        
        /// <summary>
        /// Returns true only when the item was granted. Vouchers are tried first, and an item whose
        /// CostToken is 0 takes that path whenever the balance is not negative. Otherwise the item
        /// needs a known SKU and both the configured and store prices must exceed 0.5. Every failed
        /// or rejected payment returns false after a popup or toast.
        /// </summary>
        public async Task<bool> OnBuy(int dropID, ShopBuyTypeData buyType, cfg.IAPItemList iAPItemList, List<ItemData> itemDataGift, RewardType rewardShowType = RewardType.NormalOne)
        {
            
            if (iAPItemList == null)
            {
                return false;
            }
            
            // The voucher path passes true to BuySuccess, so buyData and the total-consumption
            // property stay unchanged.
            if (Voucher >= iAPItemList.CostToken)
            {
                Voucher -= iAPItemList.CostToken;
                PlayFabMgr.Instance.UpdateUserDataValue("Voucher", Voucher.ToString(), true);
                BuySuccess(buyType, iAPItemList, itemDataGift, rewardShowType, true);     
                GContext.Publish(new game.ShowData());
                return true;
            }

            if (SKUDetailDataMap.TryGetValue(iAPItemList.ProductId1, out var SKUDetail))
            {
                JObject extraPurcheData = GenExtraPurcheData(dropID, iAPItemList, itemDataGift);
                if (iAPItemList.PaymentAmount <= 0.5 || SKUDetail.ProdPrice <= 0.5)
                {
                    return false;
                }
                // The order string carries everything Replenishment needs to grant the purchase
                // later if the payment completes but the grant never ran.
                string orderData = JsonConvert.SerializeObject(new ReplenishmentData
                {
                    BuyType = buyType,ItemData = itemDataGift,IAPID = iAPItemList.ID,ShowType = rewardShowType,
                    CONTENT_ID = SKUDetail.ProdID,CURRENCY = SKUDetail.price_currency_code,
                    ProdPrice = SKUDetail.ProdPrice,PRICE = iAPItemList.PaymentAmount,extraPurcheData = extraPurcheData,
                    time = ZZTimeHelper.UtcNow().ToString()
                });
                // If IAPService calls this confirmation with the order id, a shop token purchase
                // is counted under the token id. BuySuccess later counts the same purchase under
                // the row's IAPID, which is a different key.
                Action<string> purchaseConfirmation = delegate (string orderId)
                {
                    if(buyType.type == ShopBuyType.ShopToken)
                        OnShopTokenSuccess(buyType.ID, true);
                };
                var paymentInfo = await IAPService.Pay(purchaseConfirmation, orderData, SKUDetail, 1, iAPItemList.PaymentAmount, extraPurcheData);
                if (paymentInfo.isSuccess)
                {
                    PlayFabMgr.Instance.UpdateUserDataValue("LastPaymentTime", 
                        $"{ZZTimeHelper.UtcNow()}__{SKUDetail.price}", true);
                    BuySuccess(buyType, iAPItemList, itemDataGift, rewardShowType);
                    GContext.Publish(new game.ShowData());
                    return true;
                }
                else if (paymentInfo.isSuccessFromSdk || paymentInfo.code == "10000")
                {
                    NoticeConfirmPopupPanel noticeConfirmPopupPanel = (await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel)).GetComponent<NoticeConfirmPopupPanel>();
                    string title = LocalizationMgr.GetText("UI_ToastPanel_ErrCode_1");
                    string content = LocalizationMgr.GetText("UI_FishingShopPanel_25");
                    noticeConfirmPopupPanel.Init(1, content, title);
                }
                else
                {
                    switch (paymentInfo.code)
                    {
                        case "10001":
                            NoticeConfirmPopupPanel ncpp10001 = (await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel)).GetComponent<NoticeConfirmPopupPanel>();
                            string title10001 = LocalizationMgr.GetText("UI_FishingShopPanel_28");
                            string content10001 = LocalizationMgr.GetText("UI_FishingShopPanel_27");
                            ncpp10001.Init(1, content10001, title10001);              
                            break;
                        case "10002":
                            NoticeConfirmPopupPanel ncpp10002 = (await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel)).GetComponent<NoticeConfirmPopupPanel>();
                            string title10002 = LocalizationMgr.GetText("UI_ToastPanel_ErrCode_1");
                            string content10002 = LocalizationMgr.GetText("UI_FishingShopPanel_25");
                            ncpp10002.Init(1, content10002, title10002);
                            break;
                        default:
                            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_2"));
                            break;
                    }
                }
                return false;
            }
            else
            {
                ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_28"));
                return false;
            }
        }

        /// <summary>
        /// The SDK branch counts under the shop token id. The BuySuccess branch counts under the
        /// row's IAPID and marks the coupon bought for a Type 3 row while the coupon is active. Ids
        /// with no TbShopToken row are ignored.
        /// </summary>
        private void OnShopTokenSuccess(int id, bool isFromSdk)
        {
            var tableShopToken = this._tables.TbShopToken.GetOrDefault(id);
            if(tableShopToken == null) return;
            if (isFromSdk)
            {
                AddShopGiftBuyCount(id);
            }
            else
            {
                AddShopGiftBuyCount(tableShopToken.IAPID);
                if(tableShopToken.Type == 3 && CouponData.IsActive)
                {
                    CouponData.SetStateBought();
                }
            }
        }

        /// <summary>
        /// Replaces the pending order map with whatever IAPService reports; ReleaseReplenishment
        /// must run afterwards to decode and confirm it.
        /// </summary>
        public async Task GetReplenishmentData()
        {
            replenishmentDataStrs = await IAPService.GetOrderUnreceived();
        }

        /// <summary>
        /// Decodes every pending order, copies the order id from the map key and confirms all of
        /// them in one call. If confirmation fails the decoded list is emptied, so nothing is
        /// granted, while the raw map is kept and a later call retries it.
        /// </summary>
        public async Task ReleaseReplenishment()
        {
            ReplenishmentDatas.Clear();
            if (replenishmentDataStrs == null || replenishmentDataStrs.Count == 0)
                return;
            List<string> orderIdList = new List<string>();
            foreach (var replenishmentData in replenishmentDataStrs)
            {
                var replData = JsonConvert.DeserializeObject<ReplenishmentData>(replenishmentData.Value);
                replData.orderId = replenishmentData.Key;
                ReplenishmentDatas.Add(replData);
                orderIdList.Add(replenishmentData.Key);
            }

            if (await IAPService.ConfirmOrders(orderIdList) == false)
                ReplenishmentDatas.Clear();
        }

        /// <summary>
        /// Grants every confirmed order through Replenishment, then clears both the decoded list
        /// and the raw map; with an empty list nothing runs and the raw map is kept.
        /// </summary>
        public void ReleaseReplenishmentData()
        {
            if (ReplenishmentDatas.Count > 0)
            {
                for (int index = 0; index < ReplenishmentDatas.Count; index++)
                {
                    Replenishment(ReplenishmentDatas[index]);
                }
                replenishmentDataStrs.Clear();
                ReplenishmentDatas.Clear();
            }
        }

        /// <summary>
        /// Switches Normal and NormalOne show types to their Restore variants and logs a revenue
        /// event flagged as a restore. Then it grants through BuySuccess as a money purchase, so
        /// buyData grows as for a live purchase.
        /// </summary>
        private void Replenishment(ReplenishmentData data)
        {
            var iAPItemList = _tables.TbIAPItemList.GetOrDefault(data.IAPID);
            if (data.ShowType == RewardType.Normal)
            {
                data.ShowType = RewardType.NormalRestore;
            }
            else if (data.ShowType == RewardType.NormalOne)
            {
                data.ShowType = RewardType.NormalOneRestore;
            }

            var itemDataGift = data.ItemData;
            using (var gevent = GEvent.RevenueEvent())
            {
                gevent.AddContent("af_content_id", data.CONTENT_ID)
                    .AddContent("af_price", data.PRICE)
                    .AddContent("af_currency", data.CURRENCY)
                    .AddContent("payment", "google")
                    .AddContent("af_quantity", 1)
                    .AddContent("order_id", data.orderId)
                    .AddContent("payment_state", "finish")
                    .AddContent("restore", true)
                    .AddContent("af_revenue", data.ProdPrice);
                int count = buyData.Count;
                // The saved purchase_count is overwritten with the current buyData size before the
                // extra fields are copied into the revenue event.
                if (data.extraPurcheData != null)
                {
                    data.extraPurcheData["purchase_count"] = count == 0 ? 1 : count;
                    foreach (var extraIterm in data.extraPurcheData)
                    {
                        gevent.AddContent(extraIterm.Key, extraIterm.Value);
                    }
                }
            }
            
            BuySuccess(data.BuyType, iAPItemList, itemDataGift, data.ShowType);
        }

        /// <summary>
        /// The bool parameter Voucher hides the Voucher property inside this method; when it is
        /// false the money amount and item ID are added to buyData and the total is sent as a user
        /// property. Items with id 3002 are left out of the reward display but are still added to
        /// the inventory, and VIP points are granted either way. The switch compares endDay with
        /// day-of-month values.
        /// </summary>
        private void BuySuccess(ShopBuyTypeData buyType, cfg.IAPItemList iAPItemList, List<ItemData> itemDataGift, game.RewardType rewardShowType, bool Voucher = false)
        {
            if (!Voucher)
            {
                if (buyData.Count == 0)
                    buyData.Add(iAPItemList.PaymentAmount);
                else
                    buyData[0] += iAPItemList.PaymentAmount;
                buyData.Add(iAPItemList.ID);
                PlayFabMgr.Instance.UpdateUserDataValue("BuyData", JsonMapper.ToJson(buyData), true);
                GEvent.SetUserProp("Total_consumption", buyData[0]);
            }

            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_3"));
            GContext.Publish(new game.ShowData(itemDataGift.Where(x => x.id != 3002).ToList(), rewardShowType));
            GContext.container.Resolve<PlayerItemData>().AddItem(itemDataGift);
            GContext.container.Resolve<PlayerData>().AddVIPScore(iAPItemList.VIPPoint);
            var date = ZZTimeHelper.UtcNow().UtcNowOffset().Day;
            switch (buyType.type)
            {
                case ShopBuyType.ShopToken:
                    OnShopTokenSuccess(buyType.ID, false);
                    return;
                // The daily counter rises only when the purchase's endDay equals today's day of
                // the month, so a purchase that finishes on a different day is not counted.
                case ShopBuyType.ShopPackDailyBuy:
                    if (buyType.endDay == date)
                        AddShopPackDailyBuyCount(buyType.key);
                    return;
                case ShopBuyType.EventPack:
                    GContext.container.Resolve<FishingEventData>().OnBuyEventPack(buyType.ID);
                    return;
                case ShopBuyType.TriggerPack:
                    GContext.container.Resolve<TriggerPackData>().AddTriggerPackCount(buyType.ID);
                    break;
                // For a chain pack, the step advances only when the purchase's endDay equals the
                // day of month of the chain's stored end time.
                case ShopBuyType.ShopPack:
                    var t = _tables.TbShopPackManager.GetOrDefault(buyType.ID);
                    if (t != null && t.PackType == (int) cfg.PackType.Chain)
                    {
                        var chainPackDate = GetChainEndTime().Day;
                        if (buyType.endDay == chainPackDate)
                        {
                            AddOpenChainGifIndex();
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        
        #region 商城礼包
        /// <summary>
        /// Runs the daily reset when the stored day in key "0" differs from today's day of year. A
        /// new player has no key, so the default 0 always triggers it. The reset refreshes event
        /// data, clears today's counts, restarts today's VIP ad pack at step 0 with no cooldown,
        /// drops the wheel ad data and saves the new day stamp.
        /// </summary>
        public void InitShopPackData()
        {
            if(shopPackDailyBuyCount.GetValueOrDefault("0") != ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear)
            {
                GContext.container.Resolve<FishingEventData>().AllRefresh();
                shopPackDailyBuyCount.Clear();
                if (VIPAdPackData != null)
                {
                    VIPAdPackData.day = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
                    VIPAdPackData.index = 0;
                    VIPAdPackData.cdTime = null;
                    SetAdvRedPoint();
                }

                TurntableAdData = null;
                shopPackDailyBuyCount["0"] = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
                
                PlayFabMgr.Instance.UpdateUserDataValue("ShopPackBuyCount", JsonMapper.ToJson(shopPackDailyBuyCount), true);
            }
        }

        /// <summary>
        /// Counts the buy for today and, when addAll is true, also in the lifetime counts, which
        /// publishes a BuyPack condition event.
        /// </summary>
        public void AddShopPackDailyBuyCount(int id, int count, bool addAll = true)
        {
            string idStr = id.ToString();
            AddShopPackDailyBuyCount(idStr, count);
            if (addAll) { AddAllPackCount(id, count); }
        }
        
        /// <summary>
        /// Also restamps key "0" with today's day of year, so a buy alone does not trigger the next
        /// daily reset.
        /// </summary>
        public void AddShopPackDailyBuyCount(string idStr, int count = 1)
        {
            if (shopPackDailyBuyCount.ContainsKey(idStr))
                shopPackDailyBuyCount[idStr]+=count;
            else
                shopPackDailyBuyCount.Add(idStr, count);
            shopPackDailyBuyCount["0"] = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            PlayFabMgr.Instance.UpdateUserDataValue("ShopPackBuyCount", JsonMapper.ToJson(shopPackDailyBuyCount), true);
        }

        public int GetShopPackBuyCount(int id)
        {
            string idStr = id.ToString();
            return GetShopPackBuyCount(idStr);
        }
        
        public int GetShopPackBuyCount(string id)
        {
            if (shopPackDailyBuyCount.ContainsKey(id))
            {
                return shopPackDailyBuyCount[id];
            }
            return 0;
        }

        /// <summary>
        /// Walks the price level's daily gift packs and stops at the first one whose Daily window,
        /// given in seconds from midnight, contains the current time. StartTime 28800 and EndTime
        /// 43200 cover 08:00 to 12:00. If no window matches, the last lookup is used, which is null
        /// when the last id has no row. The dot is lit when that pack has not been bought today,
        /// and every listed row must use cfg.Daily timing.
        /// </summary>
        public void SetAdvRedPoint()
        {
            var isRed= false;
            var cyclePackList = GContext.container.Resolve<PlayerData>().priceLevel.DailyGiftPackList;
            int id;
            cfg.Daily t;
            var nowTime = ZZTimeHelper.UtcNow().UtcNowOffset();
            cfg.ShopPackManager tableShopPackManager = null;
            for (int i = 0; i < cyclePackList.Count; i++)
            {
                id = cyclePackList[i];
                tableShopPackManager = TbPackManagerGetOrDefault(id);
                if (tableShopPackManager == null)
                    continue;
                t = tableShopPackManager.TimeDefinition as cfg.Daily;
                if (TimeSpan.FromSeconds(t.StartTime) <= nowTime.TimeOfDay && TimeSpan.FromSeconds(t.EndTime) > nowTime.TimeOfDay)
                    break;
            }
            if (tableShopPackManager != null)
                isRed = GetShopPackBuyCount(tableShopPackManager.ID) < 1;
            RedPointManager.Instance.SetRedPointState("Home.Advert", isRed);
        }
        #endregion

        #region 配置表礼包
        /// <summary>
        /// Adds to the gift count for the id and saves the whole map.
        /// </summary>
        public void AddShopGiftBuyCount(int id, int count = 1)
        {
            if (shopGiftBuyCount.ContainsKey(id))
                shopGiftBuyCount[id]+=count;
            else
                shopGiftBuyCount.Add(id, count);
            PlayFabMgr.Instance.UpdateUserDataValue("ShopGiftBuyCount", JsonMapper.ToJson(shopGiftBuyCount), true);
        }

        /// <summary>
        /// Returns 0 for an id that has never been counted.
        /// </summary>
        public int GiftBuyCount(int id)
        {
            shopGiftBuyCount.TryGetValue(id, out var count);
            return count;
        }
        #endregion 

        #region 新礼包
        /// <summary>
        /// Active chain pack: ID is its row, index is the next step in PackID to buy, and time
        /// holds the end time as text.
        /// </summary>
        public DailySignEvent ChainPackData;

        public void SetChainPackData(DailySignEvent chainPackData)
        {
            ChainPackData = chainPackData;
        }

        /// <summary>
        /// Lights the gift dot when the current step's pack has no matching IAP row; it stays off
        /// when no chain is active or all steps are bought.
        /// </summary>
        private void SetChainPackRed()
        {
            bool isRed = false;
            if (chainPackM != null && chainPackM.PackID.Count > ChainPackData.index)
            {
                var packID = chainPackM.PackID[ChainPackData.index];
                var tablePack = _tables.TbPack.GetOrDefault(packID);
                isRed = _tables.TbIAPItemList.GetOrDefault(tablePack.IAPID) == null;
            }
            RedPointManager.Instance.SetRedPointState("Home.Gift2", isRed);
        }

        /// <summary>
        /// Applies the same condition checks as UpdateTriggerPackData, but to every chain pack
        /// whatever its condition type, and calls AddChainPack for each one that passes.
        /// </summary>
        public void SetEvent(int type)
        {
            foreach (var t in _tables.TbShopPackManager.DataList)
            {
                if (t.PackType == (int) cfg.PackType.Chain)
                {
                    bool isAdd = true;
                    switch (t.Condition)
                    {
                        case cfg.ConditionType.AccountLevel:
                            isAdd = GContext.container.Resolve<PlayerData>().lv >= int.Parse(t.Param[0]);
                            break;
                        case cfg.ConditionType.GetFishCount:
                            isAdd = GContext.container.Resolve<PlayerFishData>().GetAnglingCount() >= int.Parse(t.Param[0]);
                            break;
                        case cfg.ConditionType.CompleteGuide:
                            isAdd = GContext.container.Resolve<GuideDataCenter>().GetIsFinish(t.Param[0]);
                            break;
                        case cfg.ConditionType.BuyPack:
                            isAdd = shopAllPackBuyCount.GetValueOrDefault(int.Parse(t.Param[0])) > 0;
                            break;
                        default:
                            break;
                    }

                    if (isAdd)
                    {
                        AddChainPack(t);
                    }
                }
            }
        }

        /// <summary>
        /// Computes the offer's end date and keeps the stored chain when it points at a chain row
        /// whose saved end falls on the same day of year. Otherwise t replaces it from step 0, is
        /// saved and TargetEvent is published. Whether a later call replaces the active chain
        /// depends only on this end-day comparison, not on which row t is. If every step is already
        /// bought, chainPackM is cleared and no face UI is added.
        /// </summary>
        public void AddChainPack(cfg.ShopPackManager t)
        {
            var isOpened = false;
            var now = ZZTimeHelper.UtcNow().UtcNowOffset();
            var endTime = now.AddDays(10).Date;
            if (t.TimeDefinition is cfg.Weekly weekly)
            {
                var startDayOfWeek = weekly.StartTime;
                // For a weekly pack the end is the next occurrence of StartTime as a day of week,
                // counted with Sunday as 0. With StartTime 1 on a Wednesday the difference is 2
                // and the end is 5 days ahead; on a Monday it is 7 days ahead; on a Sunday the
                // difference is −1 and the end is 1 day ahead.
                var dum = (int) now.DayOfWeek - startDayOfWeek;
                if (dum < 0) dum = -dum;
                else dum = 7 - dum;
                endTime = now.AddDays(dum).Date;
            }
            else if (t.TimeDefinition is cfg.LimitedTime tl)
            {
                // A limited-time pack ends at its configured EndTime, and unparsable text falls
                // back to the current time.
                endTime = GlobalUtils.TryParseDateTime(tl.EndTime, ZZTimeHelper.UtcNow()).UtcNowOffset();
            }
            if (ChainPackData != null)
            {
                chainPackM = TbPackManagerGetOrDefault(ChainPackData.ID);
                if (chainPackM != null && chainPackM.PackType == (int) cfg.PackType.Chain)
                {
                    DateTime time = GlobalUtils.TryParseDateTime(ChainPackData.time, now);
                    isOpened = time.DayOfYear == endTime.DayOfYear;
                }
            }

            if (!isOpened)
            {
                chainPackM = t;
                ChainPackData = new DailySignEvent
                {
                    ID = chainPackM.ID,
                    lastID = chainPackM.ID,
                    index = 0,
                    time = endTime.ToString(),
                };

                PlayFabMgr.Instance.UpdateUserDataValue("ChainPackData", JsonMapper.ToJson(ChainPackData), true);
                GContext.Publish(new TargetEvent(0, 0, 3));
            }
            
            if (chainPackM.PackID.Count <= ChainPackData.index)
            {
                chainPackM = null;
                return;
            }
            GContext.container.Resolve<IFaceUIService>().AddGiftFaceUI(chainPackM.ID, UITypes.GiftPopupPanel_2, chainPackM.PackType);
            SetChainPackRed();
        }

        /// <summary>
        /// True while the active chain still has unbought steps; when it has none, chainPackM is
        /// cleared as a side effect.
        /// </summary>
        public bool IsOpenChainGiftPack()
        {
            var isOpen = false;
            if (chainPackM != null)
            {
                if (chainPackM.PackID.Count > ChainPackData.index)
                {
                    isOpen = true;
                }
                else
                {
                    chainPackM = null;
                }
            }
            return isOpen;
        }
        
        /// <summary>
        /// Moves the chain to its next step and saves. When the last step is bought, the chain is
        /// counted once in the lifetime counts. That publishes a BuyPack condition and can open
        /// another chain pack whose condition is buying this one. chainPackM and ChainPackData must
        /// be set.
        /// </summary>
        public void AddOpenChainGifIndex()
        {
            ChainPackData.index ++;
            SetChainPackRed();
            if (chainPackM.PackID.Count <= ChainPackData.index)
            {
                AddAllPackCount(chainPackM.ID, 1);
            }
            PlayFabMgr.Instance.UpdateUserDataValue("ChainPackData", JsonMapper.ToJson(ChainPackData), true);
            GContext.Publish(new TargetEvent(0, 0, 3));
        }

        /// <summary>
        /// Parses the stored end time, falling back to now; ChainPackData must not be null.
        /// </summary>
        public DateTime GetChainEndTime()
        {
            return GlobalUtils.TryParseDateTime(ChainPackData.time, ZZTimeHelper.UtcNow().UtcNowOffset());
        }
        #endregion 
        
        #region 全局礼包购买次数
        public int GetAllPackCount(int id)
        {
            if (shopAllPackBuyCount.ContainsKey(id))
            {
                return shopAllPackBuyCount[id];
            }
            return 0;
        }
        /// <summary>
        /// The published BuyPack condition reaches UpdateTriggerPackData through Init's
        /// subscription, so chain packs that depend on a purchase are re-checked after every
        /// lifetime count change.
        /// </summary>
        public void AddAllPackCount(int id, int count)
        {
            if (shopAllPackBuyCount.ContainsKey(id))
                shopAllPackBuyCount[id]+=count;
            else
                shopAllPackBuyCount.Add(id, count);
            
            GContext.Publish(new ConditionTypeEvent(cfg.ConditionType.BuyPack, count));
            PlayFabMgr.Instance.UpdateUserDataValue("ShopAllPackBuyCount", JsonMapper.ToJson(shopAllPackBuyCount), true);
        }
        #endregion
        
        #region 广告次数&&体力
        /// <summary>
        /// Reserved keys: -1 holds the day of year of the last reset, 0 the ad total across all
        /// days, -2 the ad ticket balance; every other key is today's count for one ad id.
        /// </summary>
        private Dictionary<int, int> advertCount = new Dictionary<int, int>();

        /// <summary>
        /// An empty or null string keeps the current map.
        /// </summary>
        public void InitAdvertCount(string data)
        {
            if (!string.IsNullOrEmpty(data))
            {
                advertCount = JsonConvert.DeserializeObject<Dictionary<int, int>>(data);
            }
        }

        /// <summary>
        /// The balance is clamped at 0: with 2 tickets and count −5 it would be −3 and is stored as
        /// 0. The cost event logs the requested count, not the clamped change, and
        /// ResAddEvent(1006) is published after the save.
        /// </summary>
        public void AddAdticket(int count)
        {
            if (advertCount.ContainsKey(-2))
                advertCount[-2]+=count;
            else
                advertCount[-2] = count;

            if (advertCount[-2] < 0)
            {
                advertCount[-2] = 0;
            }

            if (count < 0)
            {
                //埋点-代币消耗-加速卷
                using(GEvent.GameEvent("item_change", false)
                    .AddContent("item_id", 1006)
                    .AddContent("state_info", "cost")
                    .AddContent("change_num", count))
                {
                }
            }
            
            PlayFabMgr.Instance.UpdateUserDataValue("AdvertAllCount", JsonMapper.ToJson(advertCount), true);
            GContext.Publish(new ResAddEvent(1006));
        }

        public int GetAdticketCount()
        {
            return advertCount.GetValueOrDefault(-2, 0);
        }
        
        /// <summary>
        /// 获取广告总次数所需的id
        /// </summary>
        /// <returns></returns>
        public int AddAdvertCount(int id)
        {
            ClearAdvertCount();
            if (advertCount.ContainsKey(0))
                advertCount[0]++;
            else
                advertCount[0] = 1;
            
            if (advertCount.ContainsKey(id))
                advertCount[id]++;
            else
                advertCount.Add(id, 1);
            
            PlayFabMgr.Instance.UpdateUserDataValue("AdvertAllCount", JsonMapper.ToJson(advertCount), true);
            return advertCount[id];
        }

        /// <summary>
        /// When a day stamp exists and differs from today, the per-id counts are cleared while the
        /// total and ticket balance are carried over, then saved. When no stamp exists, only the
        /// stamp is set and nothing is saved here.
        /// </summary>
        public void ClearAdvertCount()
        {
            int adTotalCount = advertCount.GetValueOrDefault(0);
            int adticketCount = advertCount.GetValueOrDefault(-2);
            if (advertCount.TryGetValue(-1, out var time))
            {
                if (time != ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear)
                {
                    advertCount.Clear();
                    advertCount[-1] = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
                    advertCount[0] = adTotalCount;
                    advertCount[-2] = adticketCount;
                    PlayFabMgr.Instance.UpdateUserDataValue("AdvertAllCount", JsonMapper.ToJson(advertCount), true);
                }
            }
            else
            {
                advertCount[-1] = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            }
        }

        public int GetAdvertCount(int id)
        {
            if (advertCount.ContainsKey(id))
            {
                return advertCount[id];
            }
            return 0;
        }
        
        /// <summary>
        /// Today's VIP ad pack: index is the step reached, ID the row of that step, cdTime the time
        /// the step becomes available, isOpen whether the pack was opened and day the day of year
        /// it belongs to.
        /// </summary>
        public AdvertData VIPAdPackData;

        /// <summary>
        /// Data saved on another day of year is dropped, so the pack starts over each day.
        /// </summary>
        public void SetVIPAdPackData(AdvertData vipAdPackData)
        {
            var day = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            if (vipAdPackData != null)
            {
                if (vipAdPackData.day != day)
                    vipAdPackData = null;
            }
            VIPAdPackData = vipAdPackData;
        }

        /// <summary>
        /// Creates today's record if needed and advances one step. While the new index is inside
        /// the table, it stores that row's ID and a cooldown taken from the previous row's Interval
        /// in seconds: moving from step 0 to 1 with Interval 300 sets cdTime to five minutes from
        /// now. Past the last row only the index changes before saving.
        /// </summary>
        public void SetVIPPackNext()
        {
            var tables = _tables.TbAdConfig.DataList;
            if (VIPAdPackData == null)
            {
                VIPAdPackData = new AdvertData();
                VIPAdPackData.day = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            }
            VIPAdPackData.index ++;
            if (VIPAdPackData.index < tables.Count)
            {
                var table = tables[VIPAdPackData.index];
                VIPAdPackData.ID = table.ID;
                var cdTable = tables[VIPAdPackData.index -1];
                VIPAdPackData.cdTime = ZZTimeHelper.UtcNow().UtcNowOffset().AddSeconds(cdTable.Interval).ToString();
            }
            PlayFabMgr.Instance.UpdateUserDataValue("VIPAdPackData", JsonMapper.ToJson(VIPAdPackData), true);
        }
        
        /// <summary>
        /// Returns when the next step becomes available, or now when there is no record or cdTime
        /// does not parse.
        /// </summary>
        public DateTime GetVIPAdPackTime()
        {
            if (VIPAdPackData != null)
            {
                return GlobalUtils.TryParseDateTime(VIPAdPackData.cdTime, ZZTimeHelper.UtcNow().UtcNowOffset());
            }
            return ZZTimeHelper.UtcNow().UtcNowOffset();
        }

        /// <summary>
        /// No-op when already open; otherwise today's record is replaced by a fresh one at step 0
        /// marked open and saved.
        /// </summary>
        public void OpenAdPack()
        {
            if (VIPAdPackData != null && VIPAdPackData.isOpen)
                return;
            VIPAdPackData = new AdvertData();
            VIPAdPackData.day = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            VIPAdPackData.isOpen = true;
            PlayFabMgr.Instance.UpdateUserDataValue("VIPAdPackData", JsonMapper.ToJson(VIPAdPackData), true);
        }

        public bool IsOpenAdPack()
        {
            if (VIPAdPackData != null)
                return VIPAdPackData.isOpen;
            return false;
        }

        /// <summary>
        /// The row of the ad step the player is on; once every step is watched, the last row.
        /// </summary>
        public cfg.AdConfig GetVIPAdPackConfig()
        {
            var tables = _tables.TbAdConfig.DataList;
            return tables[Math.Min(VIPAdPackData.index, tables.Count - 1)];
        }

        /// <summary>
        /// True once the index has gone past the last row; VIPAdPackData must not be null.
        /// </summary>
        public bool IsShowVIPAdTimer()
        {
            var tables = _tables.TbAdConfig.DataList;
            return VIPAdPackData.index >= tables.Count;
        }
        #endregion
        
        #region 转盘广告相关
        /// <summary>
        /// Wheel ad progress: index is the TbWheelAd key of the current step, starting at 1; lastID
        /// holds the day of year it was created; ID and time hold the current row and when it
        /// becomes available.
        /// </summary>
        public DailySignEvent TurntableAdData;

        /// <summary>
        /// Creates the record lazily at step 1 without saving it, then looks up TbWheelAd with the
        /// index value.
        /// </summary>
        public cfg.WheelAd GetTurntableAdCofig()
        {
            if (TurntableAdData == null)
            {
                TurntableAdData = new DailySignEvent();
                TurntableAdData.index = 1;
                TurntableAdData.lastID = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            }
            return _tables.TbWheelAd[TurntableAdData.index];
        }

        /// <summary>
        /// Advances one step. While the index is at most the row count, the new row's ID and an
        /// availability time from the previous row's Interval are stored, so moving from 1 to 2
        /// with Interval 600 sets time ten minutes ahead. Rows are expected to be keyed 1 to Count.
        /// </summary>
        public void UpdateTurntableAd()
        {
            var table = _tables.TbWheelAd;
            if (TurntableAdData == null)
            {
                TurntableAdData = new DailySignEvent();
                TurntableAdData.index = 1;
                TurntableAdData.lastID = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            }
            TurntableAdData.index ++;
            if (TurntableAdData.index <= table.DataList.Count)
            {
                TurntableAdData.ID = table[TurntableAdData.index].ID;
                TurntableAdData.time = ZZTimeHelper.UtcNow().UtcNowOffset().AddSeconds(table[TurntableAdData.index -1].Interval).ToString();
            }
            PlayFabMgr.Instance.UpdateUserDataValue("TurntableAdData", JsonConvert.SerializeObject(TurntableAdData), true);
        }
        
        /// <summary>
        /// True once the index passes the row count; with 3 rows that means index 4. A missing
        /// record is created first, as in GetTurntableAdCofig.
        /// </summary>
        public bool IsTurntableAdMaxOut()
        {
            if (TurntableAdData == null)
            {
                TurntableAdData = new DailySignEvent();
                TurntableAdData.index = 1;
                TurntableAdData.lastID = ZZTimeHelper.UtcNow().UtcNowOffset().DayOfYear;
            }
            return TurntableAdData.index > _tables.TbWheelAd.DataList.Count;
        }
        
        /// <summary>
        /// Returns now when there is no record or its time does not parse.
        /// </summary>
        public DateTime GetTurnTableNextAdTime()
        {
            if (TurntableAdData == null)
                return ZZTimeHelper.UtcNow().UtcNowOffset();
            return GlobalUtils.TryParseDateTime(TurntableAdData.time, ZZTimeHelper.UtcNow().UtcNowOffset());
        }
        #endregion
        
        #region 钻石商店
        /// <summary>
        /// Display data for one diamond shop slot, built fresh by GetItemShopData from a saved
        /// record and its config row.
        /// </summary>
        public class ItemShopData
        {
            public int ItemShopID;
            public ItemShopRecord Record;
            public int Count;
            public int DiamondCost;

            /// <summary>
            /// Mathf.RoundToInt rounds to the nearest integer and halves go to the even neighbour:
            /// cost 100 at 0.75 gives 75, cost 15 at 0.85 gives 12.75 and so 13, and 2.5 would give
            /// 2.
            /// </summary>
            public int GetDiscountDiamondCost()
            {
                return Mathf.RoundToInt(DiamondCost * Record.Discount);
            }
        }
        
        /// <summary>
        /// One record per cell after a refresh, keyed by the chosen TbItemStore row id, holding the
        /// item id, discount and bought flag.
        /// </summary>
        private Dictionary<int, ItemShopRecord> _diamondShopItemRecords = new Dictionary<int, ItemShopRecord>();
        
        /// <summary>
        /// Runs the daily refresh first when it is due, then builds one entry per saved record;
        /// records whose row is no longer in TbItemStore are skipped.
        /// </summary>
        public List<PlayerShopData.ItemShopData> GetItemShopData()
        {
            if (CheckIfRefreshItemShop())
            {
                AutoRefreshDiamonShop();
            }
            var result = new List<ItemShopData>();
            var tables = _tables.TbItemStore.DataMap;
            foreach (var data in _diamondShopItemRecords)
            {
                if (tables.ContainsKey(data.Key))
                {
                    var table = tables[data.Key];
                    int itemCount = table.ItemNumber;
                    int cost = table.TokenNumber;
                    result.Add(new ItemShopData
                    {
                        ItemShopID = data.Key, Record = data.Value, Count = itemCount, DiamondCost = cost,
                    });
                }
            }
            return result.ToList();
        }

        /// <summary>
        /// 获得钻石商店刷新剩余时间
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetDiamondShopRefreshTime()
        {
            DateTime now = ZZTimeHelper.UtcNow().UtcNowOffset();
            return _diamondShopRefreshTime - now;
        }
        
        /// <summary>
        /// Prices are indexed by manual refreshes done today and clamped to the last one: with [0,
        /// 20, 50] and five refreshes done, the cost is 50.
        /// </summary>
        public int GetDiamondShopRefreshCost()
        {
            List<int> costs = _tables.TbStoreConfig.Get(1).RefreshPrice;
            if (_diamondShopRefreshCount >= costs.Count)
            {
                return costs[costs.Count - 1];
            }
            return costs[_diamondShopRefreshCount];
        }

        /// <summary>
        /// Returns the manual refreshes left and the daily total from config row 1.
        /// </summary>
        public (int, int) GetDiamondShopRefreshInfo()
        {
            int totalAvaliableTimes = _tables.TbStoreConfig.Get(1).RefreshTimes;
            return (totalAvaliableTimes - _diamondShopRefreshCount, totalAvaliableTimes);
        }
        
        /// <summary>
        /// The id must be a current slot key, since the indexer throws otherwise; the slot is
        /// marked bought, the dot refreshed and the records saved.
        /// </summary>
        public void SetItemShopSlotBought(int itemShopId)
        {
            _diamondShopItemRecords[itemShopId].hasBought = 1;
            SetItemShopRedPoint();
            PlayFabMgr.Instance.UpdateUserDataValue("DiamondShopItemRecords", JsonConvert.SerializeObject(_diamondShopItemRecords), true);
        }

        /// <summary>
        /// The refresh time is DateTime's default until one is loaded or set, so the first check is
        /// true.
        /// </summary>
        private bool CheckIfRefreshItemShop()
        {
            return _diamondShopRefreshTime <= ZZTimeHelper.UtcNow().UtcNowOffset();
        }

        /// <summary>
        /// 主动刷新钻石商店
        /// </summary>
        public void RefreshDiamondShop()
        {
            int avaliableTimes = _tables.TbStoreConfig.Get(1).RefreshTimes;
            if (_diamondShopRefreshCount < avaliableTimes)
            {
                RefreshItemShop();
                _diamondShopRefreshCount++;
                PlayFabMgr.Instance.UpdateUserDataValue("DiamondShopRefreshCount", _diamondShopRefreshCount.ToString());
            }
        }

        /// <summary>
        /// Runs the daily refresh if due before updating the dot, so the dot reflects the current
        /// slots.
        /// </summary>
        public void OnHonePanelLoaded()
        {
            if (CheckIfRefreshItemShop())
            {
                AutoRefreshDiamonShop();
            }
            SetItemShopRedPoint();
        }
        
        private int _diamondShopRefreshCount = 0;
        private DateTime _diamondShopRefreshTime;

        /// <summary>
        /// Lit when any unbought slot has a TokenNumber of 0; every record key must exist in
        /// TbItemStore.
        /// </summary>
        private void SetItemShopRedPoint()
        {
            var itemStoreConfig = _tables.TbItemStore.DataMap;
            foreach (var data in _diamondShopItemRecords)
            {
                if (data.Value.hasBought == 0 && itemStoreConfig[data.Key].TokenNumber == 0)
                {
                    RedPointManager.Instance.SetRedPointState("Home.Shop.Item", true);
                    return;
                }
            }
            RedPointManager.Instance.SetRedPointState("Home.Shop.Item", false);
        }
        /// <summary>
        /// 每日刷新钻石商店
        /// </summary>
        public void AutoRefreshDiamonShop()
        {
            Debug.Log("[PlayerShopData::GetItemSHopData] Refresh itemShop Data!");
            var now = ZZTimeHelper.UtcNow().UtcNowOffset();
            var autoRefreshTime = _tables.TbStoreConfig.Get(1).AutoRefresh.Split(':');
            int hour = int.Parse(autoRefreshTime[0]) == 24 ? 0 : int.Parse(autoRefreshTime[0]);
            var nextUpdateTime = new TimeSpan(hour, int.Parse(autoRefreshTime[1]), int.Parse(autoRefreshTime[2]));
            _diamondShopRefreshTime = new DateTime(now.Year, now.Month, now.Day).AddDays(1)+nextUpdateTime;
            _diamondShopRefreshCount = 0;
            PlayFabMgr.Instance.UpdateUserDataValue("DiamondShopRefreshCount", _diamondShopRefreshCount.ToString());
            PlayFabMgr.Instance.UpdateUserDataValue("DiamondShopRefreshTime", _diamondShopRefreshTime.ToString());
            RefreshItemShop();
        }

        /// <summary>
        /// 刷新消费钻石购买的商城
        /// </summary>
        private void RefreshItemShop()
        {
            _diamondShopItemRecords.Clear();
            var tables = _tables.TbItemStore.DataMap;
            int cellNum = 6;
            for (int i = 1; i <= cellNum; i++)
            {
                var items = tables.Values.Where(x => x.CellId == i).ToList();
                int totalWeight = 0;
                items.ForEach(x=> totalWeight+=x.Weight);
                // Random.Range(int, int) excludes its upper bound, so ram falls in
                // 1..totalWeight. With weights 3 and 5 (total 8), ram is 1..8; the first item
                // wins for 1..3 and the second for 4..8.
                int ram = Random.Range(1, totalWeight + 1);
                int current = 0;
                int itemId = -1;
                foreach (var item in items)
                {
                    current += item.Weight;
                    if (current >= ram)
                    {
                        itemId = item.ItemId;
                        // ItemType 1 swaps in the first item of the drop given by the item's
                        // RedirectID.
                        if (item.ItemType == 1)
                        {
                            int redireId = _tables.TbItem.DataMap[item.ItemId].RedirectID;
                            itemId = GContext.container.Resolve<PlayerItemData>().GetItemDataByDropIdAndType(redireId, -1)[0].id;
                        }
                        else if (item.ItemType == 9)
                        {
                            var tablesMaps = _tables.TbMapData.DataList;
                            var maxMapId = GContext.container.Resolve<PlayerData>().lastMapId;
                            List<int> mapIds = new List<int>();
                            foreach (var mapData in tablesMaps)
                            {
                                if (mapData.ID > maxMapId)
                                    break;
                                mapIds.Add(mapData.ID);
                            }

                            var pickMapId = mapIds[Random.Range(0, mapIds.Count)];
                            var tableMap = _tables.TbMapData.GetOrDefault(pickMapId);
                            if (tableMap != null)
                            {
                                itemId = tableMap.FishCardItemList[itemId];
                            }
                        }
                        
                        // With no discount weights the total is 0, the draw is 0, the loop does
                        // not run and the price stays undiscounted at 1.
                        float discount = 1;
                        var discountWeightTotal = 0;
                        item.DiscountWeight.ForEach(weight => discountWeightTotal += weight);
                        // This draw falls in 0..total-1. With weights 2 and 3, the first discount
                        // is picked for draws 0..1 and the second for draws 2..4.
                        var discountRandomWeight = Random.Range(0, discountWeightTotal);
                        for (var index = 0; index < item.DiscountWeight.Count; index++)
                        {
                            discountRandomWeight -= item.DiscountWeight[index];
                            if (discountRandomWeight < 0)
                            {
                                discount = item.Discount[index];
                                break;
                            }
                        }
                        _diamondShopItemRecords.Add(item.Id, new ItemShopRecord(itemId, discount, 0));
                        break;
                    }
                }
            }
            PlayFabMgr.Instance.UpdateUserDataValue("DiamondShopItemRecords", JsonConvert.SerializeObject(_diamondShopItemRecords), true);
            SetItemShopRedPoint();
        }
        #endregion

        /// <summary>
        /// Null until Init subscribes; Dispose ends the subscriptions and sets it back to null so a
        /// later Init subscribes again.
        /// </summary>
        private CompositeDisposable disposables;
        public void Dispose()
        {
            disposables?.Dispose();
            disposables = null;
        }
    }
}
