/*
 * Runs the arena shop window: a featured commodity at the top, a scrolling list of goods that can
 * be refreshed, two currency readouts and two countdowns. OnInited builds the view and caches the
 * arena data, the arena commodity list and the shop info. OnShow fills the view and either shows
 * the cached list or asks the server for it. Server replies arrive as events watched in
 * OnRegister, and their handlers reload the list and restart the refresh countdown. Buying and
 * refreshing only check balances locally and send requests; the resulting events redraw the view.
 * OnHide stops both repeating timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class ArenaShopWindow : DoWindow
    {
        ArenaShopComponent component;

        /// <summary>
        /// A scroll list whose cell logic objects are created by the delegate set in OnInited.
        /// </summary>
        LoopScrollCellList shopGroup;

        ArenaData arenaData;
        /// <summary>
        /// Shop info for id 1, fetched once in OnInited. Later handlers read its fields again
        /// instead of looking it up anew.
        /// </summary>
        MysteriousShopInfo shopInfo;
        /// <summary>
        /// The arena commodities. Only the first entry is used, as the featured item at the top of
        /// the window.
        /// </summary>
        List<CommodityInfo> arenaShop;
        public ArenaShopWindow()
        {
            LoadViewPrefab("Arena/ArenaShop.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ArenaShopComponent(Transform);

            shopGroup = component.shopGroup.GetComponent<LoopScrollCellList>();
            // The factory passes this window into every ArenaShopItem it creates.
            shopGroup.SetItemLogicDelegate(() =>
            {
                return new ArenaShopItem(this);
            });
            arenaData = ManagedSingleton<ArenaData>.Ins;
            arenaShop = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.Arena);
            shopInfo = ManagedSingleton<MysteriousShopData>.Ins.GetShopInfo(1);

            component.quitBtn.OnClickEvent = Close;
            component.refreshBtn.OnClickEvent = OnRefreshShop;
            component.topBtn.OnClickEvent = OnBuyCommodity;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }
        protected override void OnShow()
        {
            base.OnShow();
            RefreshCom();
            LoadCurrency();
            LoadTopGroup();
            SeasonCountdown();
            // SeasonCountdown is called once directly so the text is filled before the first timer
            // tick. Timer.Loop then repeats it, and OnHide clears it.
            Timer.Loop(1, SeasonCountdown);

            // The cached list counts as valid only if a refresh time is set and lies in the
            // future. Otherwise the list is requested, and when MysteriousShopGetOk fires,
            // OnShopGetOk loads the list and starts the countdown.
            if (shopInfo.nextRefreshTime != 0 && shopInfo.nextRefreshTime > Singleton<ServerTime>.Ins.Time)
            {
                LoadShopGroup();
                Countdown();
                Timer.Loop(1, Countdown);
            }
            else
            {
                BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopGet();
            }
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Both loops are cleared here, so each OnShow starts with no timers running.
            Timer.Clear(SeasonCountdown);
            Timer.Clear(Countdown);
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // A buy confirmation and a shop config change both redraw the featured commodity
            // through LoadTopGroup.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, new Action<object>(OnCurrencyChange), -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MysteriousShopRefreshOk, new Action(OnShopRefreshOk), -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.MysteriousShopGetOk, new Action(OnShopGetOk), -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, new Action(LoadTopGroup), -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, new Action(LoadTopGroup), -1);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, new Action<object>(OnCurrencyChange));
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MysteriousShopRefreshOk, new Action(OnShopRefreshOk));
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MysteriousShopGetOk, new Action(OnShopGetOk));
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, new Action(LoadTopGroup));
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, new Action(LoadTopGroup));
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // The static captions come from Lang, looked up by key.
            component.bigTtiltTxt.text = Singleton<Lang>.Ins.Get("每周");
            component.smallTtiltTxt.text = Singleton<Lang>.Ins.Get("商店");
            component.shopTitleTxt.text = Singleton<Lang>.Ins.Get("每日商店");
            component.overTxt.text = Singleton<Lang>.Ins.Get("售罄");
        }
        void LoadCurrency()
        {
            // Icons for items 5 and 1, and for the refresh cost type, are loaded by prefixing each
            // item's icon name with UIAssetDefine.AtLoadItem.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(5).icon, component.currencyIcon1);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.currencyIcon2);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(shopInfo.refreshShopValueType).icon, component.refreshCostIcon);
            component.currency1.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(5);
            };
            component.currency2.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(1);
            };

            // After this first fill, OnCurrencyChange keeps these two numbers current.
            component.currencyNum1.text = ManagedSingleton<BagData>.Ins.GetValuesStr(5);
            component.currencyNum2.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
        }
        void RefreshCom()
        {
            RefreshRefreshCost();
        }
        void RefreshRefreshCost()
        {
            // An empty cost list leaves refreshCostNum unchanged.
            if (shopInfo.refreshShopCostCount.Count > 0)
            {
                // The index is clamped to the last price. For example, with three prices and
                // refreshItemTimes of 5, the index is min(5, 2) = 2, so every refresh after the
                // third costs the last price.
                var index = Mathf.Min(shopInfo.refreshItemTimes, shopInfo.refreshShopCostCount.Count - 1);
                var costNum = shopInfo.refreshShopCostCount[index];
                // The cost is shown in red when the player holds less of the refresh currency than
                // the cost.
                if (ManagedSingleton<BagData>.Ins.GetValues(shopInfo.refreshShopValueType) < costNum)
                {
                    component.refreshCostNum.text = string.Format("<color=#F44949>{0}</color>", costNum);
                }
                else
                {
                    component.refreshCostNum.text = $"{costNum}";
                }

            }
        }
        void LoadTopGroup()
        {
            if (arenaShop.Count > 0)
            {
                // Only arenaShop[0] is shown. Its prize is taken from the first Type/Value pair
                // when any type is listed, and otherwise from the first Item entry.
                CommodityInfo commodityInfo = arenaShop[0];
                CommonItemData itemData = null;
                if (commodityInfo.config.proto.Prize.Type.Count() > 0)
                {
                    itemData = new CommonItemData(commodityInfo.config.proto.Prize.Type[0], commodityInfo.config.proto.Prize.Value[0]);
                }
                else
                {
                    itemData = new CommonItemData(commodityInfo.config.proto.Prize.Item[0].Id, commodityInfo.config.proto.Prize.Item[0].Count);
                }
                // The click handler captures itemData, so each call to LoadTopGroup replaces the
                // handler with one bound to the current prize.
                component.prize.OnClickEvent = () =>
                {
                    TipsUtils.OpenCommonItemPop(itemData.ItemBaseDB.id);
                };
                LoadTex2d(UIAssetDefine.AtLoadItem + itemData.ItemBaseDB.icon, component.prizeIcon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemData.ItemBaseDB.quality), component.prize.GetComponent<Image>());
                component.prizeNum.text = itemData.GetNumStr();


                // costTypes[0] holds the cost type and the amount. CurrencyUtil.GetCurrencyCount
                // maps the type to the item id used for the icon and for the balance check.
                var currencyCount = CurrencyUtil.GetCurrencyCount(commodityInfo.config.costTypes[0][0]);
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(currencyCount).icon, component.costIcon);
                // The commodity is sold out when it has a purchase limit and the recorded purchase
                // count has reached limitCount. For example, with limitCount 1 and one recorded
                // purchase, the price is still written but hidden, and the sold-out text and prize
                // mask are shown.
                if (commodityInfo.config.limitType != 0 && commodityInfo.historyProto != null && commodityInfo.historyProto.Count >= commodityInfo.config.limitCount)
                {
                    component.costNum.text = BigInt.ToString(commodityInfo.config.costTypes[0][1]);
                    component.topBtn.SetGray(false);
                    GameObjectUtil.SetActive(component.overTxt, true);
                    GameObjectUtil.SetActive(component.cost, false);
                    GameObjectUtil.SetActive(component.prizeMask, true);
                }
                else
                {
                    // Otherwise the button is grayed when the balance is below the price, and
                    // SetDefault restores it when the balance is enough.
                    if (ManagedSingleton<BagData>.Ins.GetValues(currencyCount) < commodityInfo.config.costTypes[0][1])
                    {
                        component.topBtn.SetGray(false);
                    }
                    else
                    {
                        component.topBtn.SetDefault();
                    }
                    GameObjectUtil.SetActive(component.overTxt, false);
                    GameObjectUtil.SetActive(component.prizeMask, false);
                    GameObjectUtil.SetActive(component.cost, true);
                    component.costNum.text = BigInt.ToString(commodityInfo.config.costTypes[0][1]);
                }

            }
            else
            {
                LogUtil.LogError("商城表没有配置竞技场商品");
            }
        }
        void LoadShopGroup()
        {
            // Replaces the list data with a new list built from the values of shopInfo.shop, in
            // dictionary enumeration order.
            shopGroup.SetDataList(shopInfo.shop.Values.ToList());
        }
        void SeasonCountdown()
        {
            var timer = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            // The season ends at the season start plus 604800000 ms, which is seven days. The text
            // shows the time left from the current server time.
            var surDate = TimeUtil.GetDateMs(ManagedSingleton<ArenaData>.Ins.SeasonStartTime + 604800000L);
            component.timeTxt1.text = TimeUtil.GetDayString(surDate - timer);
        }
        void Countdown()
        {
            var timer = TimeUtil.GetDateMs(Singleton<ServerTime>.Ins.Time);
            var surDate = TimeUtil.GetDateMs(shopInfo.nextRefreshTime);
            // Once the refresh time has passed, the text shows zeros, the server is asked for the
            // new list and this timer stops. OnShopGetOk starts the timer again when the reply
            // arrives.
            if (timer >= surDate)
            {
                component.timeTxt2.text = "00:00:00";
                BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopGet();
                Timer.Clear(Countdown);
            }
            else
            {
                // The remaining time is printed as hours, minutes and seconds with two digits
                // each. For example, 1 h 2 min 5 s left gives 01:02:05.
                var span = surDate - timer;
                component.timeTxt2.text = $"{Math.Abs(span.Hours):00}:{Math.Abs(span.Minutes):00}:{Math.Abs(span.Seconds):00}";

            }
        }


        void OnCurrencyChange(object data)
        {
            // The event carries the changed item id as a boxed int; any other payload type makes
            // this cast throw.
            int id = (int)data;
            if (id == 5)
            {
                component.currencyNum1.text = ManagedSingleton<BagData>.Ins.GetValuesStr(5);
                if (arenaShop.Count > 0)
                {
                    CommodityInfo commodityInfo = arenaShop[0];
                    // The button state is recomputed only when the featured commodity's cost maps
                    // to item 5, the item whose balance just changed.
                    if (id == CurrencyUtil.GetCurrencyCount(commodityInfo.config.costTypes[0][0]))
                    {
                        if (ManagedSingleton<BagData>.Ins.GetValues(id) < commodityInfo.config.costTypes[0][1])
                        {
                            component.topBtn.SetGray(false);
                        }
                        else
                        {
                            component.topBtn.SetDefault();
                        }
                    }
                }

            }
            else if (id == 1)
            {
                component.currencyNum2.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
            }
        }

        void OnShopRefreshOk()
        {
            LoadShopGroup();
            RefreshRefreshCost();
            // After the new data is set, every cell item from GetAllCellItemDelegate runs
            // DoOverturn. The cast expects each item to be an ArenaShopItem, which is what the
            // factory in OnInited creates.
            foreach (var item in shopGroup.GetAllCellItemDelegate())
            {
                (item as ArenaShopItem).DoOverturn();
            }
        }
        void OnShopGetOk()
        {
            // A zero refresh time means the reply held no shop. An error is logged, and the list
            // and countdown are left untouched.
            if (shopInfo.nextRefreshTime == 0)
            {
                LogUtil.LogError("竞技场商店请求不到服务器数据");
                return;
            }
            LoadShopGroup();
            Countdown();
            Timer.Loop(1, Countdown);
        }
        void OnRefreshShop()
        {
            // This uses the same price clamp as RefreshRefreshCost but has no empty-list check, so
            // at least one refresh price must be configured.
            var index = Mathf.Min(shopInfo.refreshItemTimes, shopInfo.refreshShopCostCount.Count - 1);
            var costNum = shopInfo.refreshShopCostCount[index];
            // CheckItemEnough receives the localized message; when it returns false, no request is
            // sent.
            if (!TipsUtils.CheckItemEnough(shopInfo.refreshShopValueType, costNum, true, Singleton<Lang>.Ins.Get("{0}不足，无法购买")))
            {
                return;
            }
            // OnShopRefreshOk redraws the list, the refresh cost and the cells when
            // MysteriousShopRefreshOk fires.
            BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopRefresh(1);
        }
        void OnBuyCommodity()
        {
            if (arenaShop.Count == 0)
            {
                return;
            }
            CommodityInfo commodityInfo = arenaShop[0];
            // The same sold-out rule as in LoadTopGroup applies here; a tip is shown instead of
            // sending a request.
            if (commodityInfo.config.limitType != 0 && commodityInfo.historyProto != null && commodityInfo.historyProto.Count >= commodityInfo.config.limitCount)
            {
                TipsUtils.OpenLangTips("购买数量已达上限");
                return;
            }
            // A cost type of 0 goes to ShopRMBBuy with only the commodity id, skipping the balance
            // check.
            if (commodityInfo.config.costTypes[0][0] == 0)
            {
                BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodityInfo.config.proto.Id);
                return;
            }
            if (!TipsUtils.CheckItemEnough(CurrencyUtil.GetCurrencyCount(commodityInfo.config.costTypes[0][0]), commodityInfo.config.costTypes[0][1], true, Singleton<Lang>.Ins.Get("{0}不足，无法购买")))
            {
                return;
            }
            // Buys one unit and passes the raw cost type, not the mapped item id.
            // Shop_Commodity_Buy_Ok then redraws the top group through LoadTopGroup.
            BaseRequester<ShopRequester>.Ins.ShopBuy(commodityInfo.config.proto.Id, 1, commodityInfo.config.costTypes[0][0]);
        }
    }
}
