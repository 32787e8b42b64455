/*
 * Shows the arena opponent list and lets the player pay for or use a free refresh of it. On show
 * it fills the currency bar and the free-challenge and refresh-cost area. It then either draws the
 * opponents already held in ArenaData.ArenaProtoList or, when that list is empty, asks
 * ArenaRequester for a refresh. The ArenaMatchRefreshSuc and ArenaBuyChallengeCountOk events both
 * redraw the opponent rows and the cost area. Rows come from a pool of ArenaPlayerItem that only
 * grows, so later refreshes reuse earlier rows, while currency and bag events update only the two
 * counters.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// 斗技刷新弹窗
    /// </summary>
    public class ArenaRefreshWindow : DoWindow
    {
        ArenaRefreshComponent component;
        LoopScrollCellList scrollView;

        private ArenaData arenaData;

        /// <summary>
        /// Filled by the LoadItemPrefab callback in the constructor; RefreshPlayer instantiates
        /// every new row from it.
        /// </summary>
        private GameObject itemObj;

        /// <summary>
        /// Rows created so far, where row i shows ArenaProtoList[i]; rows are never destroyed, and
        /// surplus ones are hidden by RefreshPlayer.
        /// </summary>
        private List<ArenaPlayerItem> pool = new List<ArenaPlayerItem>();

        public ArenaRefreshWindow()
        {
            LoadViewPrefab("Arena/ArenaRefresh.prefab");
            LoadItemPrefab("UI/Arena/Item/ArenaPlayerItem.prefab", (GameObject asset) =>
            {
                itemObj = asset;
            });
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ArenaRefreshComponent(this.Transform);

            arenaData = ManagedSingleton<ArenaData>.Ins;
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();

            LoadCurrency();
            RefreshCom();

            // An empty list means no opponents are held yet, so a refresh is requested and the
            // rows are drawn when ArenaMatchRefreshSuc arrives.
            if (arenaData.ArenaProtoList.Count > 0)
            {
                RefreshPlayer();
            }
            else
            {
                BaseRequester<ArenaRequester>.Ins.OnArenaRefresh();
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            Singleton<EventModule>.Ins.WatchEvent(EventId.ArenaMatchRefreshSuc, OnRefreshSuc, -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.ArenaBuyChallengeCountOk, OnBuyOk, -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange, -1);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Each watch added in OnRegister is removed here with the same handler, so a hidden
            // window stops reacting to these events.
            Singleton<EventModule>.Ins.RemoveEvent(EventId.ArenaMatchRefreshSuc, OnRefreshSuc);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.ArenaBuyChallengeCountOk, OnBuyOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);

        }

        protected override void OnHide()
        {
            base.OnHide();
            // Rows are cleared but stay active here; RefreshPlayer hides them again before the
            // next draw.
            foreach (var item in pool)
            {
                item.Clear();
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("挑战");
            component.refreshBtnTxt.text = Singleton<Lang>.Ins.Get("刷新");
        }

        private void InitBtnEvents()
        {
            component.quitBtn.OnClickEvent = Close;
            component.refreshBtn.OnClickEvent = OnClickRefresh;
            // Tapping a currency or the refresh cost opens the item popup for that item id, while
            // the plus button opens the purchase window instead.
            component.currency2.OnClickEvent = () => { OnOpenItemPop(1); };//眼币
            component.currency3.OnClickEvent = () => { OnOpenItemPop(arenaData.CostId); };//竞技卷
            component.currency3AddBtn.OnClickEvent = OnOpenBuyPop;//增加挑战次数
            component.refreshCost.OnClickEvent = () => { OnOpenItemPop(arenaData.ArenaDB.refreshCountValueType); };//跳转道具
        }

        private void RefreshCom()
        {
            component.freeTxt.text = Singleton<Lang>.Ins.Get("免费挑战次数：");
            // Shown as remaining over configured free challenges, e.g. 0/3 gets the color tag and
            // 2/3 does not.
            if (arenaData.FreeTimes == 0)
            {
                component.freeCount.text = string.Format("<color=#f44949>{0}/{1}</color>", arenaData.FreeTimes, arenaData.ArenaMountainDB.free);
            }
            else
            {
                component.freeCount.text = string.Format("{0}/{1}", arenaData.FreeTimes, arenaData.ArenaMountainDB.free);
            }

            // While free refreshes remain, the cost block is hidden and the button is left
            // enabled; otherwise the price of the next paid refresh is shown.
            if (arenaData.FreeRefreshTimes > 0)
            {
                GameObjectUtil.SetActive(component.refreshCost, false);
                component.refreshBtn.SetDefault();
            }
            else
            {
                GameObjectUtil.SetActive(component.refreshCost, true);
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(arenaData.ArenaDB.refreshCountValueType).icon, component.refreshCostIcon);
                int cost = 0;
                // refreshCostCount is an '='-separated list indexed by refreshes already bought,
                // and past its end the last entry repeats: "10=20=50" gives 20 after one purchase
                // and 50 after five.
                var dbParam = arenaData.ArenaDB.refreshCostCount.ToIntArr('=');
                if (dbParam.Length > arenaData.BuyRefreshTimes)
                {
                    cost = dbParam[arenaData.BuyRefreshTimes];
                }
                else
                {
                    cost = dbParam[dbParam.Length - 1];
                }
                // The holding of refreshCountValueType is compared with the price: enough shows a
                // plain number and the default button, too little shows a colored number and a
                // grayed button.
                if (ManagedSingleton<BagData>.Ins.GetValues(arenaData.ArenaDB.refreshCountValueType) >= cost)
                {
                    component.refreshCostNum.text = string.Format("{0}", cost);
                    component.refreshBtn.SetDefault();
                }
                else
                {
                    component.refreshCostNum.text = string.Format("<color=#f44949>{0}</color>", cost);
                    component.refreshBtn.SetGray(false);
                }
            }
        }

        private void LoadCurrency()
        {
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, component.currency2Icon);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(arenaData.CostId).icon, component.currency3Icon);
            // Item 1 is shown through GetValuesStr, while CostId is shown through the bag item
            // count.
            component.currency2Num.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
            component.currency3Num.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(arenaData.CostId).ToString();
        }

        private void RefreshPlayer()
        {
            // Every pooled row is hidden and cleared first, so rows beyond a shorter new list stay
            // hidden.
            foreach (var item in pool)
            {
                item.SetActive(false);
                item.Clear();
            }

            for (int i = 0; i < arenaData.ArenaProtoList.Count; i++)
            {
                // The pool grows only when the index reaches its size: with 3 pooled rows and 5
                // opponents, rows 3 and 4 are created.
                if (pool.Count < i + 1)
                {
                    GameObject obj = GameObject.Instantiate(itemObj, component.content.transform);
                    pool.Add(new ArenaPlayerItem(this, obj.transform));
                }
                pool[i].SetActive(true);
                pool[i].SetData(arenaData.ArenaProtoList[i], i);
            }
        }

        private void OnRefreshSuc()
        {
            RefreshPlayer();
            RefreshCom();
        }

        private void OnBuyOk()
        {
            RefreshPlayer();
            RefreshCom();
        }

        private void OnCurrencyChange(object data)
        {
            // The payload is an int, and only the value 1 updates the item 1 counter.
            var hasChanged = (int)data;
            if (hasChanged == 1)
            {
                component.currency2Num.text = ManagedSingleton<BagData>.Ins.GetValuesStr(1);
            }
        }

        private void OnBagItemChange(object data)
        {
            // The payload is the list of changed item ids, and only a change to CostId updates the
            // ticket counter.
            var hasChanged = data as List<int>;
            if (hasChanged.Contains(arenaData.CostId))
            {
                component.currency3Num.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(arenaData.CostId).ToString();
            }
        }

        /// <summary>
        /// With no free refresh left, the same price lookup as RefreshCom is repeated so the check
        /// matches the shown cost; with free refreshes left, the request is sent without a check.
        /// </summary>
        private void OnClickRefresh()
        {
            //消耗扣除判定
            if (arenaData.FreeRefreshTimes == 0)
            {
                int cost = 0;
                var dbParam = arenaData.ArenaDB.refreshCostCount.ToIntArr('=');
                if (dbParam.Length > arenaData.BuyRefreshTimes)
                {
                    cost = dbParam[arenaData.BuyRefreshTimes];
                }
                else
                {
                    cost = dbParam[dbParam.Length - 1];
                }
                // When CheckItemEnough returns false, no refresh is requested; the formatted
                // message is passed along for its tip.
                if (!TipsUtils.CheckItemEnough(arenaData.ArenaDB.refreshCountValueType, cost, true, Singleton<Lang>.Ins.Get("{0}不足，无法刷新")))
                {
                    return;
                }
            }
            // The result returns through ArenaMatchRefreshSuc, which OnRefreshSuc handles by
            // redrawing rows and cost.
            BaseRequester<ArenaRequester>.Ins.OnArenaRefresh();
        }

        private void OnOpenItemPop(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }

        private void OnOpenBuyPop()
        {
            // ArenaBuyChallengeCountOk, watched in OnRegister, redraws this window through
            // OnBuyOk.
            WindowManager.Ins.Open<ArenaBuyPopWindow>(UIRootType.PopUI);
        }

    }
}
