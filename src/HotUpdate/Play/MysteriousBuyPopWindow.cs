/*
 * Shows a purchase dialog for one mystery-shop commodity. The player picks a quantity, sees the
 * total cost coloured against what they hold, and confirms to send a buy request. SwitchView
 * receives the commodity, resolves its first prize and first cost entry, fills the fixed labels
 * and resets the quantity to 1. The add, reduce and max buttons then move buyCount within the
 * limit, or within what holdings cover when there is no limit, and each change calls Refresh.
 * OnClickBuy checks the total cost against holdings again before it sends the request, then closes
 * the dialog at once.
 */
using System.Collections.Generic;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MysteriousBuyPopWindow : DoWindow
    {
        private MysteriousBuyPopComponent component;
        public CommonItemData prizeItemData;
        public CommonItemData costItemData;
        private MysteriousCommodityInfo commodityInfo;
        /// <summary>
        /// Quantity chosen in the dialog. The reduce button keeps it at 1 or more, and SwitchView
        /// resets it to 1 each time a commodity is shown.
        /// </summary>
        private int buyCount = 1;

        public MysteriousBuyPopWindow()
        {
            LoadViewPrefab("MysteriousShop/MysteriousBuyPop.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            // Handlers are bound once on init. SwitchView only changes the data they read.
            component = new MysteriousBuyPopComponent(Transform);
            component.mask.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
            component.addBtn.OnClickEvent = OnClickAddBtn;
            component.maxBtn.OnClickEvent = OnClickMaxBtn;
            component.reduceBtn.OnClickEvent = OnClickReduceBtn;
            component.buyBtn.OnClickEvent = OnClickBuy;
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            commodityInfo = data as MysteriousCommodityInfo;
            // Only the first entry of each parsed prize list and cost list is used, so a commodity
            // is treated as one prize for one cost item.
            prizeItemData = CommonUtil.GetPrizeItemData(commodityInfo.config.prizeProto)[0];
            costItemData = CommonUtil.GetPrizeItemData(commodityInfo.config.costProto)[0];
            LoadTex2d(UIAssetDefine.AtLoadItem + costItemData.ItemBaseDB.icon, component.costIma);
            LoadTex2d(UIAssetDefine.AtLoadItem + prizeItemData.ItemBaseDB.icon, component.prizeIcon);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(prizeItemData.ItemBaseDB.quality), component.prize.GetComponent<Image>());
            component.prizeName.text = Lang.Ins.DBGet(prizeItemData.ItemBaseDB.name);
            component.prizeNum.text = prizeItemData.GetNumStr();

            // Currencies are shown from bag values as a formatted string. Other items are shown as
            // a plain bag count.
            if (prizeItemData.IsCurrency)
            {
                component.hasCount.text = ManagedSingleton<BagData>.Ins.GetValuesStr(prizeItemData.Id);
            }
            else
            {
                component.hasCount.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(prizeItemData.Id).ToString();
            }

            // Reset so that a quantity chosen for the previous commodity does not carry over.
            buyCount = 1;
            Refresh();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }


        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Lang.Ins.Get("购买物品");
            component.maxTxt.text = Lang.Ins.Get("最大");
            component.hasTxt.text = Lang.Ins.Get("当前拥有数量:");
        }

        private void Refresh()
        {
            component.buyCountTxt.text = buyCount.ToString();
            // Total cost scales with quantity. A unit cost of 50 at buyCount 3 gives 150; with 120
            // held the figure turns red, otherwise it is white.
            long costCount = costItemData.GetNum() * buyCount;
            if (costItemData.IsCurrency)
            {
                var currTokyo = ManagedSingleton<BagData>.Ins.GetValues(costItemData.Id);
                component.costCount.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(costItemData.Id, costCount);
                component.costCount.color = costCount > currTokyo ? Color.red : Color.white;
            }
            else
            {
                int bagTokyo = ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemData.Id);
                component.costCount.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(costItemData.Id, costCount);
                component.costCount.color = costCount > bagTokyo ? Color.red : Color.white;
            }
        }

        private void OnClickAddBtn()
        {
            // With a limit set, the next count plus purchases already made (buyTimes) must stay
            // within it. For example, limit 5, buyTimes 2 and buyCount 3 give 3+1+2=6, so the tip
            // is shown and the count stays at 3.
            if (commodityInfo.config.limitCount != 0 && buyCount + 1 + commodityInfo.buyTimes > commodityInfo.config.limitCount)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("每日最多可购买（{0}）个"), commodityInfo.config.limitCount));
                return;
            }

            // Without a limit, the cap is how many whole units the holdings cover. With 120 held
            // at 50 each, integer division gives 2, so add stops at 2.
            if (commodityInfo.config.limitCount == 0 && buyCount >= (int)GetCostHaveNum() / (int)costItemData.GetNum())
            {
                TipsUtils.OpenLangTips("当前已是最大购买数量");
                return;
            }

            buyCount++;
            Refresh();
        }

        private void OnClickReduceBtn()
        {
            // The count never goes below 1; reducing from 1 only shows a tip.
            if (buyCount - 1 <= 0)
            {
                TipsUtils.OpenLangTips("最小购买数量为1");
                return;
            }

            buyCount--;
            Refresh();
        }

        private void OnClickMaxBtn()
        {
            var max = 0;
            // With a limit, max jumps to the remaining allowance, limit minus buyTimes (limit 5,
            // buyTimes 2 gives 3). Holdings are not consulted here; OnClickBuy checks them.
            if (commodityInfo.config.limitCount != 0)
            {
                max = commodityInfo.config.limitCount;
                if (buyCount + commodityInfo.buyTimes == max)
                {
                    TipsUtils.OpenLangTips("当前已是最大购买数量");
                    return;
                }

                buyCount = commodityInfo.config.limitCount - commodityInfo.buyTimes;
            }
            else
            {
                // Without a limit, max is the same holdings-over-unit-cost quotient that caps the
                // add button.
                max = (int)GetCostHaveNum() / (int)costItemData.GetNum();
                if (buyCount == max)
                {
                    TipsUtils.OpenLangTips("当前已是最大购买数量");
                    return;
                }

                buyCount = max;
            }

            Refresh();
        }

        /// <summary>
        /// The cost item held: a currency's value, or else its count in the bag.
        /// </summary>
        private long GetCostHaveNum()
        {
            // Currency values are converted with ToLong, so both branches return a long. That long
            // is compared with cost in OnClickBuy and divided for the add and max caps.
            return costItemData.IsCurrency
                ? ManagedSingleton<BagData>.Ins.GetValues(costItemData.Id).ToLong()
                : ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemData.Id);
        }

        private void OnClickBuy()
        {
            // Cost is recomputed from the current quantity rather than read from the label, and it
            // is compared with freshly read holdings.
            var shopTokyo = costItemData.GetNum() * buyCount;
            var currTokyo = GetCostHaveNum();
            if (shopTokyo > currTokyo)
            {
                TipsUtils.OpenCommonItemLackTips(costItemData.Id, Lang.Ins.Get("{0}不足，无法购买"));
                return;
            }

            // The request carries the shop type, commodity id and quantity. The dialog closes
            // without waiting for the server's reply.
            BaseRequester<MysteriousRequester>.Ins.OnMysteriousShopBuy((int)MysteriousShopType.MysteriousShop,
                commodityInfo.id, buyCount);
            Close();
        }
    }
}
