/*
 * Shows the mystery shop: a scrolling list of goods, a counter for the currency with item id 1,
 * and a countdown to the next restock. On show it uses the cached shop data if its next refresh
 * time is still ahead. Otherwise it asks the server and waits for MysteriousShopGetOk. Either path
 * loads the list and starts a one-second Countdown loop. When the countdown reaches the refresh
 * time, it requests new data and stops its timer, and the get-ok handler starts it again. The
 * refresh button opens MysteriousRefreshPopWindow, whose success event also reloads this list and
 * plays each cell's overturn.
 */
using System;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    // 神秘商店
    public class MysteriousShopWindow : DoWindow
    {
        private MysteriousShopComponent component;
        private LoopScrollCellList shopGroup;
        private MysteriousShopInfo shopInfo;

        public MysteriousShopWindow() { LoadViewPrefab("MysteriousShop/MysteriousShop.prefab"); }

        public override void OnInitArea(System.Collections.Generic.Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new MysteriousShopComponent(Transform);
            shopGroup = component.shopGroup.GetComponent<LoopScrollCellList>();
            // The list creates cell logic through this factory; each cell gets a
            // MysteriousShopItem that holds this window.
            shopGroup.SetItemLogicDelegate(() => new MysteriousShopItem(this));
            // Taken once on init; every handler below reads this one instance.
            shopInfo = ManagedSingleton<MysteriousShopData>.Ins.GetShopInfo((int)MysteriousShopType.MysteriousShop);

            component.quitBtn.OnClickEvent = Close;
            component.refreshBtn.OnClickEvent = OnRefreshShop;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text1.text = Lang.Ins.Get("神");
            component.text2.text = Lang.Ins.Get("秘");
            component.text3.text = Lang.Ins.Get("商");
            component.text4.text = Lang.Ins.Get("店");
            component.refreshTxt.text = Lang.Ins.Get("商店刷新：");
            component.nameTxt.text = Lang.Ins.Get("神秘商店");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            // Moves the bottom container down by botHeight, and lowers the list's bottom edge by
            // the same amount so the list stretches into the freed space.
            var rectTransform = component.botContainer.GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x,
                rectTransform.anchoredPosition.y - botHeight);

            var rectTransform2 = component.shopGroup.GetComponent<RectTransform>();
            rectTransform2.offsetMin = new Vector2(rectTransform2.offsetMin.x,
                rectTransform2.offsetMin.y - botHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();
            LoadCurrency();
            // A zero nextRefreshTime means no data yet, and a past time means the goods are stale;
            // both cases ask the server instead.
            if (shopInfo.nextRefreshTime != 0 && shopInfo.nextRefreshTime > ServerTime.Ins.Time)
            {
                LoadShopGroup();
                // Countdown runs once right away so the label is correct before the first
                // one-second tick.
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
            // Stops the tick while the window is hidden; OnShow starts it again.
            Timer.Clear(Countdown);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.WatchEvent(EventId.MysteriousShopRefreshOk, OnShopRefreshOk);
            EventModule.Ins.WatchEvent(EventId.MysteriousShopGetOk, OnShopGetOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            EventModule.Ins.RemoveEvent(EventId.MysteriousShopRefreshOk, OnShopRefreshOk);
            EventModule.Ins.RemoveEvent(EventId.MysteriousShopGetOk, OnShopGetOk);
        }

        private void LoadCurrency()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon,
                component.currencyIcon);
            component.currency.OnClickEvent = () => TipsUtils.OpenCommonItemPop(1);
            component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
        }

        private void LoadShopGroup()
        {
            // The refresh button is shown only if at least one paid refresh cost is configured.
            GameObjectUtil.SetActive(component.refreshBtn, shopInfo.refreshShopCostCount.Count > 0);
            shopGroup.SetDataList(shopInfo.shop.Values.ToList());
        }

        private void OnShopRefreshOk()
        {
            LoadShopGroup();
            // Cells are read after the new data list is set, so each one flips to show the new
            // goods.
            foreach (var t in shopGroup.GetAllCellItemDelegate())
            {
                (t as MysteriousShopItem).DoOverturn();
            }
        }

        private void OnShopGetOk()
        {
            // After a get request, a nextRefreshTime still at zero is treated as missing server
            // data. An error is logged, and the list and timer stay untouched.
            if (shopInfo.nextRefreshTime == 0)
            {
                LogUtil.LogError("神秘商店请求不到服务器数据");
                return;
            }

            LoadShopGroup();
            Countdown();
            // Countdown clears its own loop when it reaches zero, so this starts the tick again
            // after each restock.
            Timer.Loop(1, Countdown);
        }

        private void OnCurrencyChange(object data)
        {
            // The event payload is a currency index; only index 1 is shown in this window.
            var index = (int)data;
            if (index == 1)
            {
                component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
            }
        }

        private void Countdown()
        {
            var currTime = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            var shopTime = TimeUtil.GetDateMs(shopInfo.nextRefreshTime);
            // Once server time reaches the refresh time, the label shows zeros, new data is
            // requested, and the tick stops until OnShopGetOk.
            if (currTime >= shopTime)
            {
                component.timeTxt.text = "00:00:00";
                BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopGet();
                Timer.Clear(Countdown);
                return;
            }

            // Only the Hours, Minutes and Seconds parts of the remaining span are shown, each
            // padded to two digits. For example, 1 h 5 min 9 s gives 01:05:09.
            var tempData = shopTime - currTime;
            component.timeTxt.text = string.Format("{0:00}:{1:00}:{2:00}",
                Math.Abs(tempData.Hours), Math.Abs(tempData.Minutes), Math.Abs(tempData.Seconds));
        }

        /// <summary>
        /// Returns the entry of timePoints nearest currentTime by absolute difference. On a tie the
        /// earlier entry wins, because only a strictly smaller difference replaces it. For 13 and
        /// [8, 12, 20] it returns 12. An empty array throws at timePoints[0].
        /// </summary>
        private static int FindClosestTimePoint(int currentTime, int[] timePoints)
        {
            var closestTime = timePoints[0];
            var closestDiff = Math.Abs(currentTime - timePoints[0]);

            foreach (var t in timePoints)
            {
                var diff = Math.Abs(currentTime - t);
                if (diff < closestDiff)
                {
                    closestDiff = diff;
                    closestTime = t;
                }
            }

            return closestTime;
        }

        // 点击刷新神秘商店
        private void OnRefreshShop()
        {
            WindowManager.Ins.Open<MysteriousRefreshPopWindow>(UIRootType.PopUI);
        }
    }
}
