/*
 * Confirms a paid refresh of the mystery shop's goods. refreshShopCostCount holds one cost per
 * allowed refresh, indexed by refreshItemTimes, the number already used, so its Count is the total
 * allowed. RefreshCom runs on every show: it writes the remaining/total count and the next cost,
 * and greys the confirm button when no refresh is left or the held value is too low.
 * OnClickRefresh repeats those checks before sending the request. The window closes only when the
 * MysteriousShopRefreshOk event arrives.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    // 刷新商店确认弹窗
    public class MysteriousRefreshPopWindow : DoWindow
    {
        private MysteriousRefreshPopComponent component;
        private MysteriousShopInfo shopInfo;

        public MysteriousRefreshPopWindow() { LoadViewPrefab("MysteriousShop/MysteriousRefreshPop.prefab"); }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MysteriousRefreshPopComponent(Transform);
            // Taken once on init; every later show and click reads this same instance.
            shopInfo = ManagedSingleton<MysteriousShopData>.Ins.GetShopInfo((int)MysteriousShopType.MysteriousShop);
            InitBtnEvents();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tips.text = Lang.Ins.Get("是否立刻刷新商品？");
            component.titleTxt.text = Lang.Ins.Get("商品刷新");
            component.CancelBtnCostCountTM.text = Lang.Ins.Get("取消");
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshCom();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.MysteriousShopRefreshOk, OnShopRefreshOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.MysteriousShopRefreshOk, OnShopRefreshOk);
        }

        private void RefreshCom()
        {
            // Red once every allowed refresh is used, green otherwise.
            var color = shopInfo.refreshShopCostCount.Count == shopInfo.refreshItemTimes ? "#FF0000" : "#6DAC2F";
            // With costs [10, 20, 40] and one refresh used, this shows 2/3, and the cost label
            // below shows 20.
            component.refreshCount.text = string.Format("{0}<color={1}>{2}/{3}</color>", Lang.Ins.Get("今日剩余刷新次数："),
                color,
                shopInfo.refreshShopCostCount.Count - shopInfo.refreshItemTimes,
                shopInfo.refreshShopCostCount.Count);
            LoadTex2d(UIAssetDefine.AtLoadItem +
                      ManagedSingleton<BagData>.Ins.GetItemBaseDB(shopInfo.refreshShopValueType).icon,
                component.costIcon);
            // When refreshes run out, refreshItemTimes would index past the list end, so the last
            // cost is shown instead and the button is greyed.
            if (shopInfo.refreshItemTimes >= shopInfo.refreshShopCostCount.Count)
            {
                var cost = shopInfo.refreshShopCostCount[shopInfo.refreshShopCostCount.Count - 1];
                component.costCount.text = cost.ToString();
                component.buyBtn.SetGray(false);
                return;
            }

            var costTokyo = shopInfo.refreshShopCostCount[shopInfo.refreshItemTimes];
            component.costCount.text = costTokyo.ToString();
            // Greys the button when the held value of the cost item is below the next cost. Enough
            // value restores the button's default look.
            if (ManagedSingleton<BagData>.Ins.GetValues(shopInfo.refreshShopValueType) < costTokyo)
            {
                component.buyBtn.SetGray(false);
                return;
            }

            component.buyBtn.SetDefault();
        }

        private void InitBtnEvents()
        {
            component.mask.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
            component.cancelBtn.OnClickEvent = Close;
            component.buyBtn.OnClickEvent = OnClickRefresh;
        }

        private void OnClickRefresh()
        {
            // Checks again at click time with the same index guard and cost lookup as RefreshCom.
            if (shopInfo.refreshItemTimes >= shopInfo.refreshShopCostCount.Count)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("本次刷新次数已达上限，请下次再来！"));
                return;
            }

            var cost = shopInfo.refreshShopCostCount[shopInfo.refreshItemTimes];
            if (ManagedSingleton<BagData>.Ins.GetValues(shopInfo.refreshShopValueType) < cost)
            {
                TipsUtils.OpenCommonItemLackTips(shopInfo.refreshShopValueType, Lang.Ins.Get("{0}不足，无法刷新"));
                return;
            }

            // No local state changes here. The result arrives through MysteriousShopRefreshOk,
            // which OnShopRefreshOk handles.
            BaseRequester<MysteriousRequester>.Ins.
                OnMysteriousShopRefresh((int)MysteriousShopType.MysteriousShop);
        }

        /// <summary>
        /// The shop window watches the same event and reloads its list, so this dialog only
        /// confirms and closes.
        /// </summary>
        private void OnShopRefreshOk()
        {
            TipsUtils.OpenLangTips("刷新成功");
            Close();
        }
    }
}
