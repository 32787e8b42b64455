/*
 * Runs a popup for buying stamina with a currency item. OnShow loads the icons and parses the
 * configured buyCostCount string into one price per purchase. Refresh then redraws the purchases
 * left today, the chosen count and the total price. The add, reduce and max buttons move buyCount
 * between 1 and the purchases left, with add and max also capping it at the stamina still missing,
 * and each recomputes the price through CalculateCost. The buy button sends the request, and the
 * Conquer_Buy_Energy event, watched while registered, resets the count to 1 and redraws.
 */
using System.Collections.Generic;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ConquerBuyPopWindow : DoWindow
    {
        private ConquerBuyPopComponent component;
        /// <summary>
        /// Number of purchases picked in the popup; it is reset to 1 on every show and on every
        /// Conquer_Buy_Energy event, so it never carries over between openings.
        /// </summary>
        private int buyCount = 1;
        
        private ArenaData arenaData;
        /// <summary>
        /// Total price of the current selection, kept so OnClickBuyBtn checks the bag against the
        /// figure last shown to the player.
        /// </summary>
        private int costNum = 0;
        /// <summary>
        /// Price of each purchase of the day, in order, parsed from a '='-separated config string;
        /// its length is the daily limit and HasBuyCount indexes the next unpaid purchase.
        /// </summary>
        private int[] str;
        public ConquerBuyPopWindow()
        {
            LoadViewPrefab("Conquer/ConquerBuyPop.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Reads component, so it relies on OnInited having created it.
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ConquerBuyPopComponent(Transform);
            
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
            component.addBtn.OnClickEvent = OnClickAddBtn;
            component.reduceBtn.OnClickEvent = OnClickReduceBtn;
            component.buyBtn.OnClickEvent = OnClickBuyBtn;
            component.maxBtn.OnClickEvent = OnClickMaxBtn;
            component.prize.OnClickEvent = () =>
            {
                // Opens the item pop for id 23, the same item OnShow shows as the prize.
                TipsUtils.OpenCommonItemPop(23, null);
            };
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            
        }
        protected override void OnShow()
        {
            base.OnShow();
            buyCount = 1;
            
            var item = BagData.Ins.GetItemBaseDB(23);
            var costItem = BagData.Ins.GetItemBaseDB(ConquerData.Ins.db.buyCountValueType);
            
            component.prizeNum.text = Lang.Ins.DBGet(item.name);
            LoadTex2d(UIAssetDefine.AtLoadItem + item.icon, component.prizeIcon);
            LoadTex2d(UIAssetDefine.AtLoadItem + costItem.icon, component.costIma);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(item.quality),component.prize.GetComponent<Image>());
            
            str = StringExtensions.ToIntArr(ConquerData.Ins.db.buyCostCount, '=');
            
            Refresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Conquer_Buy_Energy, OnBuyChallengeCountOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Conquer_Buy_Energy, OnBuyChallengeCountOk);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("体力购买");
            component.costBtnTxt.text = Lang.Ins.Get("购买");
            component.maxTxt.text = Lang.Ins.Get("最大");
        }
        private void Refresh()
        {
            // Shows purchases left over the daily total, e.g. five prices with two bought gives
            // 3/5.
            component.historyCount.text = string.Format(Lang.Ins.Get("每日可购买次数：{0}/{1}"), str.Length - ConquerData.Ins.HasBuyCount, str.Length);
            component.buyCountTxt.text = string.Format("{0}", buyCount);
            // Returns before computing a price because, once the limit is used, CalculateCost
            // would index past the end of str.
            if (ConquerData.Ins.HasBuyCount >= str.Length)
            {
                component.buyBtn.SetGray(false);
                return;
            }
            
            costNum = CalculateCost();
            
            // A price above what the bag holds turns the text red and greys the button; otherwise
            // plain text and the default button.
            if (costNum > BagData.Ins.GetValues(ConquerData.Ins.db.buyCountValueType))
            {
                component.costCount.text = "<color=#F44949>" + BagData.Ins.GetItemValueStr(ConquerData.Ins.db.buyCountValueType, costNum) + "</color>";
                component.buyBtn.SetGray(false);
            }
            else
            {
                component.costCount.text = BagData.Ins.GetItemValueStr(ConquerData.Ins.db.buyCountValueType, costNum);
                component.buyBtn.SetDefault();
            }
            
        }
        private int CalculateCost()
        {
            // Sums the prices of the next buyCount purchases: with str = [10, 20, 40], HasBuyCount
            // 1 and buyCount 2 it adds str[1] and str[2] for 60.
            var num = 0;
            var hasCount = ConquerData.Ins.HasBuyCount;
            for (var i = hasCount; i < hasCount + buyCount; i++)
            {
                num += str[i];
            }

            return num;
        }
        
        private void OnClickAddBtn()
        {
            if (ConquerData.Ins.HasBuyCount >= str.Length) return;
            if (buyCount > str.Length - ConquerData.Ins.HasBuyCount) return;

            // With 3 purchases left and buyCount 3, Clamp(4, 1, 3) keeps it at 3, so pressing add
            // at the top changes nothing.
            buyCount = Mathf.Clamp(buyCount + 1, 1, str.Length - ConquerData.Ins.HasBuyCount);
            buyCount = CapAtMissingEnergy(buyCount);
            costNum = CalculateCost();
            Refresh();
        }
        
        private void OnClickReduceBtn()
        {
            if (ConquerData.Ins.HasBuyCount >= str.Length) return;
            // Reduce stops at 1; lowering the count needs no energy cap.
            if (buyCount <= 1) return;

            buyCount = Mathf.Clamp(buyCount - 1, 1, str.Length - ConquerData.Ins.HasBuyCount);
            costNum = CalculateCost();
            Refresh();
        }

        private void OnClickMaxBtn()
        {
            if (ConquerData.Ins.HasBuyCount >= str.Length) return;
            
            // Max first picks every remaining purchase, then CapAtMissingEnergy may lower it.
            buyCount = str.Length - ConquerData.Ins.HasBuyCount;
            buyCount = CapAtMissingEnergy(buyCount);
            
            costNum = CalculateCost();
            Refresh();
        }

        /// <summary>
        /// Caps the count at the stamina still missing (maxEnergy - Energy), so buying does not
        /// push past the maximum, and keeps it at 1 or more.
        /// </summary>
        private int CapAtMissingEnergy(int count)
        {
            int missing = ConquerData.Ins.db.maxEnergy - ConquerData.Ins.Energy;
            // With maxEnergy 10, Energy 8 and count 3, missing is 2 and 2 is returned; with full
            // stamina missing is 0 and Max lifts the result to 1.
            return Mathf.Max(1, missing > count ? count : missing);
        }
        
        private void OnBuyChallengeCountOk()
        {
            // Resetting before Refresh keeps HasBuyCount + buyCount inside str after HasBuyCount
            // has grown.
            buyCount = 1;
            Refresh();
        }

        private void OnClickBuyBtn()
        {
            // Sends nothing once all daily purchases are used, showing a tip instead.
            if (str.Length - ConquerData.Ins.HasBuyCount == 0)
            {
                TipsUtils.OpenLangTips("今日购买次数已达上限");
                return;
            }
            // Checks the bag against costNum from the last Refresh; a false result stops the
            // request.
            if (!TipsUtils.CheckItemEnough(ConquerData.Ins.db.buyCountValueType, costNum, true, Lang.Ins.Get("{0}不足，无法购买"))) return;
            // The window's own counts change only when the Conquer_Buy_Energy event later calls
            // OnBuyChallengeCountOk.
            BaseRequester<ConquerRequester>.Ins.BuyEnergy(buyCount);
        }
        
    }
}
