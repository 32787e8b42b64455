/*
 * Full-screen exchange shop window. On show it picks the first currency tab, then shows that
 * currency's icon and bag count, the backgrounds, the entries priced in it, the tabs, and a
 * countdown to the event end that is refreshed every second. CostId is the shared state: SetDefult
 * and SetCostFresh set it, and the loaders filter by it. Data events reload the list and currency,
 * the timer stops on hide, and the window closes itself when the event ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using HotUpdate.UIExtern;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class ExchangeShopWindow : DoWindow
    {
        private ExchangeShopComponent component;
        private LoopScrollCellList shopGroup, btnGroup;
        public int systemId;
        /// <summary>
        /// Cost item id of the selected tab; an entry is shown only when its first cost item
        /// matches it.
        /// </summary>
        public int CostId;
        public ExchangeShopWindow() : base()
        {
            LoadViewPrefab("ExchangeShop/ExchangeShop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            systemId = (int)SystemId.EXCHANGE_SHOP;
            IsFullScreen = true;
            component = new ExchangeShopComponent(Transform);
            shopGroup = component.shopGroup.GetComponent<LoopScrollCellList>();
            shopGroup.SetItemLogicDelegate(() => new ExchangeShopItem(this));
            btnGroup = component.tabGroup.GetComponent<LoopScrollCellList>();
            btnGroup.SetItemLogicDelegate(() => new ExchangPresentItem(this));
            component.quitBtn.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.text1.text = Lang.Ins.Get("兑换商店1");
            component.refreshTxt.text = Lang.Ins.Get("剩余时间:");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            // Moves the bottom bar down by botHeight and lowers the list's bottom edge by the same
            // amount, so the gap between them stays the same; with botHeight 80 both drop 80
            // units.
            base.DoAdapt(topHeight, botHeight);
            var rect1 = component.botContainer.GetComponent<RectTransform>();
            rect1.anchoredPosition = new Vector2(rect1.anchoredPosition.x, rect1.anchoredPosition.y - botHeight);
            var rect2 = component.shopGroup.GetComponent<RectTransform>();
            rect2.offsetMin = new Vector2(rect2.offsetMin.x, rect2.offsetMin.y  - botHeight);
        }
        protected override void OnShow()
        {
            base.OnShow();
            // SetDefult must run first: LoadCurrency and LoadShopGroup read CostId, and SetDefult
            // needs at least one tab from BotsInit.
            SetDefult();
            LoadCurrency();
            LoadBg();
            LoadShopGroup();
            LoadShopBtn();
            Countdown();
            // Countdown runs once at once so the text is set before the first tick, then every
            // second until OnHide clears it.
            Timer.Loop(1f, Countdown);
        }

        protected override void OnHide()
        {
            base.OnHide();
            Timer.Clear(Countdown);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Exchange_Get_Prize,OnShopRefreshOk);
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.WatchEvent(EventId.Exchange_Get_Data, OnShopGetOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Exchange_Get_Prize, OnShopRefreshOk);
            AOT.Singleton<HotUpdate.Event.EventModule>.Ins.RemoveEvent(EventId.Exchange_Get_Data, OnShopGetOk);
        }

        private void LoadCurrency()
        {
            // The icon, the click popup and the count all follow CostId, so this runs again after
            // a tab switch or a received prize.
            LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(CostId).icon, component.currencyIcon);
            component.currency.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonItemPop(CostId);
            };
            component.currencyNum.text = BagData.Ins.GetBagItemCount(CostId).ToString();
        }

        private void SetDefult()
        {
            var bots = ManagedSingleton<ExchangeData>.Ins.GetBots();
            CostId = bots[0].costId;
        }

        private void LoadBg()
        {
            var lis = ManagedSingleton<ExchangeData>.Ins.GetBg();
            // The first two entry params name the top and bottom background textures; BotsInit
            // uses params 2 and 3, so the first entry needs at least four.
            LoadTex2d(UIAssetDefine.AtLoadExchange + lis[0], component.topContainer);
            LoadTex2d(UIAssetDefine.AtLoadExchange + lis[1], component.botContainer);
        }

        private void LoadShopGroup()
        {
            var lis = ManagedSingleton<ExchangeData>.Ins.GetInfos();
            List<ExchangeInfo> infos = new List<ExchangeInfo>();
            foreach (var item in lis)
            {
                var costs = CommonUtil.GetPrizeItemData(item.costProto);
                // Only the first cost item of each entry is compared.
                if (costs[0].Id == CostId)
                {
                    infos.Add(item);
                }
            }
            shopGroup.SetDataList(infos);
        }

        private void LoadShopBtn()
        {
            btnGroup.SetDataList(ManagedSingleton<ExchangeData>.Ins.GetBots());
        }

        private void OnShopRefreshOk()
        {
            LoadCurrency();
        }
        private void OnShopGetOk()
        {
            LoadShopGroup();
            LoadCurrency();
            Countdown();
            Timer.Loop(1f, Countdown);
        }
        private void OnCurrencyChange(object data)
        {
            // Only gold changes update the count text, and then it shows the gold value rather
            // than the CostId count.
            if ((int)data == (int)CurrencyType.Gold)
            {
                component.currencyNum.text = ManagedSingleton<BagData>.Ins.GetValuesStr((int)CurrencyType.Gold);
            }
        }

        private void Countdown() 
        {
            long t = ServerTime.Ins.Time;
            long b = ManagedSingleton<ExchangeData>.Ins.EndTime;
            // Server time and EndTime are in milliseconds; once the end is reached the window
            // closes instead of showing a negative time.
            if (b <= t)
            {
                Close();
                return;
            }
            var c = b - t;
            if (c <= 0)
                return;
            // Example: 90,061,000 ms left gives 90,061 s, shown as 1 day and 01:01:01.
            var t1 = TimeSpan.FromSeconds((int)(c / (1000)));
            this.component.timeTxt.text = string.Format("{0}天:{1:D2}:{2:D2}:{3:D2}", t1.Days, t1.Hours, t1.Minutes, t1.Seconds);
        }

        private static int FindClosestTimePoint(int currentTime, int[] timePoints)
        {
            // 计算与第一个时间点的差值作为初始最小差值
            int closestTimePoint = timePoints[0];
            int minDifference = Math.Abs(currentTime - timePoints[0]);

            // 遍历剩余的时间点进行比较
            foreach (int timePoint in timePoints)
            {
                int difference = Math.Abs(currentTime - timePoint);
                if (difference < minDifference)
                {
                    minDifference = difference;
                    closestTimePoint = timePoint;
                }
            }
            
            return closestTimePoint;
        }

        private void OnRefreshShop()
        {
            WindowManager.Ins.Open<MysteriousRefreshPopWindow>();
        }

        public void SetCostFresh(int costid)
        {
            // Changes the selected currency, reloads the list, count and countdown through
            // OnShopGetOk, then redraws every tab item.
            CostId = costid;
            OnShopGetOk();
            btnGroup.RefreshAllItem();
        }
    }
}
