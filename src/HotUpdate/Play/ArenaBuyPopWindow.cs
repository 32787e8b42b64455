/*
 * Runs a popup for buying arena challenge tickets with currency, or earning them by watching an
 * ad. The constructor loads the prefab, OnInited binds the buttons, and each OnShow resets the
 * quantity to 1, loads the icons and calls Refresh. Refresh works out the daily purchases left,
 * the owned ticket count and the total price from ArenaData.BuyCostCount, a price table indexed by
 * how many purchases were already made today. Server replies reach the window only through events:
 * a confirmed purchase resets the quantity and refreshes, and a finished ad refreshes only when
 * its id matches this window's ad.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 购买
    /// </summary>
    public class ArenaBuyPopWindow : DoWindow
    {
        private ArenaBuyPopComponent component;

        private ArenaData arenaData;

        /// <summary>
        /// Total price of buying buyCount tickets from the current purchase index. CalculateCost
        /// sets it in Refresh and in the +/- handlers, and OnClickBuyBtn reads it.
        /// </summary>
        private int costNum;
        /// <summary>
        /// Chosen quantity. The +/- handlers keep it between 1 and the purchases left today, and it
        /// goes back to 1 on show and after a successful purchase.
        /// </summary>
        private int buyCount = 1;

        public ArenaBuyPopWindow()
        {
            LoadViewPrefab("Arena/ArenaBuyPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            // The component wraps the prefab children that every handler below uses, so it must
            // exist before any button can fire.
            component = new ArenaBuyPopComponent(Transform);

            arenaData = ArenaData.Ins;
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;

            component.addBtn.OnClickEvent = OnClickAddBtn;
            component.reduceBtn.OnClickEvent = OnClickReduceBtn;
            component.advertBtn.OnClickEvent = OnClickAdvertBtn;
            component.buyBtn.OnClickEvent = OnClickBuyBtn;
          
            // Tapping the prize icon opens the item info for the ticket item (CostId), not for the
            // currency.
            component.prize.OnClickEvent = delegate
            {
                TipsUtils.OpenCommonItemPop(arenaData.CostId, null);
            };

        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
            // Resets the quantity so a choice from an earlier opening does not carry over.
            buyCount = 1;
            // itemDB is the ticket being bought and is shown as the prize. costItemDB is the
            // currency paid, taken from buyCountValueType.
            ItemBaseDB itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(arenaData.CostId);
            ItemBaseDB costItemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(arenaData.ArenaDB.buyCountValueType);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.prizeIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + costItemDB.icon, component.costIma);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), component.prize.GetComponent<Image>());
            AdvertInfo advert = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(arenaData.ArenaDB.adId);
            component.advertCount.text = $"{advert.surplusCount}/{advert.maxCount}";
            Refresh();
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        #region 事件
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.ArenaBuyChallengeCountOk, OnBuyChallengeCountOk);
            EventModule.Ins.WatchEvent(EventId.Advertisement_WatchOverOk, OnAdvertWatchOverOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.ArenaBuyChallengeCountOk, OnBuyChallengeCountOk);
            EventModule.Ins.RemoveEvent(EventId.Advertisement_WatchOverOk, OnAdvertWatchOverOk);
        }
        #endregion


        #region 多语言
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("竞技场门票");
            component.advertBtnTxt.text = Lang.Ins.Get("观看广告");
            component.costBtnTxt.text = Lang.Ins.Get("购买");
        }
        #endregion

        private void Refresh()
        {
            // Purchases left is the table length minus today's BuyCount. For example, a table of 5
            // prices with 2 already bought shows "3/5".
            component.historyCount.text = string.Format(Lang.Ins.Get("每日可购买次数：{0}/{1}"), arenaData.BuyCostCount.Length - arenaData.BuyCount, arenaData.BuyCostCount.Length);
            component.prizeNum.text = $"{ManagedSingleton<BagData>.Ins.GetBagItemCount(arenaData.CostId)}";
            component.buyCountTxt.text = $"{buyCount}";
            // Once every daily purchase is used up, the last table price is shown and
            // CalculateCost is not called, because its loop would start at index BuyCount, which
            // is past the end of the table.
            if (arenaData.BuyCount >= arenaData.BuyCostCount.Length)
            {
                component.costCount.text = $"{ManagedSingleton<BagData>.Ins.GetItemValueStr(1, arenaData.BuyCostCount[arenaData.BuyCostCount.Length - 1])}";
                component.buyBtn.SetGray(false);
            }
            else
            {
                costNum = CalculateCost();
                // Compares the total price with the player's balance of the paying currency. When
                // the balance is short, the price is drawn in red.
                if (costNum > ManagedSingleton<BagData>.Ins.GetValues(arenaData.ArenaDB.buyCountValueType))
                {
                    component.costCount.text = "<color=#F44949>" + ManagedSingleton<BagData>.Ins.GetItemValueStr(1, costNum) + "</color>"; 
                    component.buyBtn.SetGray(false);
                }
                else
                {
                    component.costCount.text = $"{ManagedSingleton<BagData>.Ins.GetItemValueStr(1, costNum)}";
                    component.buyBtn.SetDefault();
                }
            }

            AdvertInfo advert = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(arenaData.ArenaDB.adId);
            component.advertCount.text = $"{advert.surplusCount}/{advert.maxCount}";
        }

        /// <summary>
        /// 计算消耗
        /// </summary>
        /// <returns></returns>
        int CalculateCost()
        {
            // Adds up the prices of the next buyCount purchases, starting at today's BuyCount. For
            // example, with BuyCostCount {10,20,40}, BuyCount 1 and buyCount 2, it adds indices 1
            // and 2 for a total of 60. This needs BuyCount + buyCount <= table length, which the
            // +/- handlers keep.
            int cost = 0;
            int begin = arenaData.BuyCount;
            for (int i = begin; i < begin + buyCount; i++)
            {
                cost += arenaData.BuyCostCount[i];
            }

            return cost;
        }
        
        #region 按钮事件
        /// <summary> 加按钮 </summary>
        private void OnClickAddBtn()
        {
            // No purchases are left today, so the quantity cannot change.
            if (arenaData.BuyCostCount.Length <= arenaData.BuyCount)
                return;
            // The quantity already equals the purchases left, so it cannot go higher.
            if (buyCount >= arenaData.BuyCostCount.Length - arenaData.BuyCount)
                return;
            // Clamp keeps the value within 1..remaining even though the guards above have already
            // checked both bounds.
            buyCount = UnityEngine.Mathf.Clamp(buyCount + 1, 1, arenaData.BuyCostCount.Length - arenaData.BuyCount);
            costNum = CalculateCost();
            Refresh();
        }

        /// <summary> 减按钮 </summary>
        private void OnClickReduceBtn()
        {
            if (arenaData.BuyCostCount.Length <= arenaData.BuyCount)
                return;
            // The quantity never goes below 1.
            if (buyCount <= 1)
                return;
            buyCount = UnityEngine.Mathf.Clamp(buyCount - 1, 1, arenaData.BuyCostCount.Length - arenaData.BuyCount);
            costNum = CalculateCost();
            Refresh();
        }

        private void OnBuyChallengeCountOk()
        {
            // The responser has already stored the new BuyCount before raising this event, so
            // resetting to 1 makes the next CalculateCost start from the new index.
            buyCount = 1;
            Refresh();
        }

        private void OnAdvertWatchOverOk(object data)
        {
            // Ad completion is a shared event, so the window refreshes only for its own ad id. The
            // payload is unboxed as an int.
            if (arenaData.ArenaDB.adId == (int)data)
            {
                Refresh();
            }
        }

        private void OnClickAdvertBtn()
        {
            AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(arenaData.ArenaDB.adId);
            // A maxCount of 0 means the ad has no daily limit. Otherwise the ad is blocked once
            // useCount reaches maxCount.
            if (advertInfo.maxCount != 0 && advertInfo.maxCount <= advertInfo.useCount)
            {
                TipsUtils.OpenLangTips("今日广告次数已用尽，请明日再来");
                return;
            }
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(advertInfo.id);
        }

        /// <summary> 购买按钮 </summary>
        private void OnClickBuyBtn()
        {
            // When no purchases are left, a limit tip is shown. Otherwise the currency is checked
            // against costNum, and buyCount tickets are requested only if the player has enough.
            if(arenaData.BuyCostCount.Length - arenaData.BuyCount == 0)
                TipsUtils.OpenLangTips("今日购买次数已达上限");
            else
            {
                if (TipsUtils.CheckItemEnough(arenaData.ArenaDB.buyCountValueType, costNum, true, Lang.Ins.Get("{0}不足，无法购买")))
                    ArenaRequester.Ins.OnArenaBuyChallengeCount(buyCount);
            }
        }
        #endregion
    }
}
