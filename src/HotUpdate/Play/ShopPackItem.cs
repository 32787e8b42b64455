/*
 * Runs one entry in the shop's looping pack list: it builds the row of reward tiles, the purchase
 * limit and countdown, the cost buttons, and the buy flow. Initialize must run before SetData.
 * SetData stores the CommodityInfo and calls LoadPackData, which rebuilds the whole entry from
 * pooled children. It runs again when a matching buy succeeds or when buy history arrives.
 * OnRegister and OnUnRegister pair the event watches, and OnUnRegister also releases the HDManager
 * registration made in SetData, so it needs info to be set. OnClear stops the countdown and pauses
 * or releases tile animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using HotUpdate.Event;
using SuperScrollView;

namespace HotUpdate.Play
{
	public class ShopPackItem : LoopListViewItem2Delegate
	{
		private ShopPackItemComponent component;
		private CommodityInfo info;
		private GameObject currencyItemObj;
		private GameObject goodsItemObj;
		private GameObject addItemObj;
		private GameObject layoutItemObj;
		private BaseView view;
		/// <summary>
		/// Purchases counted from the history; it is set only when the pack has a limit, and
		/// OnBtnBuy and OnClickPackGroup compare it to limitCount.
		/// </summary>
		private int buyCount;
        /// <summary>
        /// Pooled plus-sign images placed between the tiles; slot k follows the k-th tile.
        /// </summary>
        private List<GameObject> addImas = new List<GameObject>();
        /// <summary>
        /// Slot 0 wraps the costBtn from the prefab; further buttons are cloned from it by
        /// GetCostBtnItem.
        /// </summary>
        private List<CostBtnItem> costBtns = new List<CostBtnItem>();
        private List<ShopPackCurrencyItem> currencyItems = new List<ShopPackCurrencyItem>();
        private List<ShopPackGoodsItem> goodsItems = new List<ShopPackGoodsItem>();

        public override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            EventModule.Ins.WatchEvent(EventId.Shop_Buy_History_Get_Ok, LoadPackData);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnShopBuyOk);
            EventModule.Ins.RemoveEvent(EventId.Shop_Buy_History_Get_Ok, LoadPackData);
            // The id is built the same way as in SetData, so the same entry is released.
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(info.config.systemId, info.config.proto.Id));
        }

        public override void OnClear()
        {
            base.OnClear();
            Timer.Clear(OnTimeCd);
            foreach (var item in this.currencyItems)
            {
                item.OnClear();
            }
            foreach (var item in this.goodsItems)
            {
                item.OnClear();
            }
        }

        public ShopPackItem(BaseView view, GameObject currencyItemObj, GameObject goodsItemObj, GameObject addItemObj, GameObject layoutItemObj)
        {
            this.view = view;
            this.currencyItemObj = currencyItemObj;
            this.goodsItemObj = goodsItemObj;
            this.addItemObj = addItemObj;
            this.layoutItemObj = layoutItemObj;
        }

		public override void Initialize(Transform transform)
		{
            base.Initialize(transform);
            component = new ShopPackItemComponent(transform);
            // The prefab's own cost button becomes pool slot 0 before any clones are made.
            costBtns.Add(new CostBtnItem(component.costBtn.transform));
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickPackGroup;
        }

		public override void SetData(object data)
        {
            info = data as CommodityInfo;
            GameObjectUtil.SetActive(component.mTransform, true);
            HDManager.Ins.RegisterHD(HDManager.GetHDID(info.config.systemId, info.config.proto.Id), component.hD.gameObject);
            LoadPackData();
        }

        /// <summary>
        /// Every pooled child is hidden first and then shown again in display order, each moved to
        /// the end of packGroup, so sibling order matches the row: goods groups, the privilege
        /// tile, then the currency tiles, each followed by a plus image.
        /// </summary>
        private void LoadPackData()
        {
            foreach (var item in this.currencyItems)
            {
                item.SetActive(false);
            }

            foreach (var item in this.goodsItems)
            {
                item.SetActive(false);
            }

            foreach (var item in this.addImas)
            {
                GameObjectUtil.SetActive(item, false);
            }

            foreach (var item in this.costBtns)
            {
                item.SetActive(false);
            }
            GameObjectUtil.SetActive(component.exp, false);

            int addIdx = 0;
            if (info.config.shopGroup != null)
            {
                for (int n = 0; n < info.config.shopGroup.Count; n++)
                {
                    if (goodsItems.Count < n + 1)
                    {
                        GameObject go = GameObject.Instantiate(goodsItemObj, component.packGroup.transform);
                        goodsItems.Add(new ShopPackGoodsItem(view, go.transform, layoutItemObj));
                    }

                    goodsItems[n].SetActive(true);
                    goodsItems[n].SetAsLastSibling();
                    goodsItems[n].SetData(info.config.shopGroup[n], info.config.proto.Prize);
                    // Each tile claims the next plus image, and addIdx ends as the number of tiles
                    // shown.
                    LoadAddIma(addIdx++);
                }
            }

            // The privilege tile uses pool slot 0, so the currency loop below starts after it
            // when a privilege is shown.
            if (info.config.proto.PrivilegeType != 0)
            {
                if (currencyItems.Count < 1)
                {
                    GameObject go = GameObject.Instantiate(currencyItemObj, component.packGroup.transform);
                    currencyItems.Add(new ShopPackCurrencyItem(view, go.transform));
                }

                currencyItems[0].SetActive(true);
                currencyItems[0].SetAsLastSibling();
                currencyItems[0].SetData(0, 0, info.config.proto.PrivilegeType);
                LoadAddIma(addIdx++);
            }

            // Prize.Type and Prize.Value are read as parallel lists, so entry n pairs an item id
            // with its amount.
            int len = info.config.proto.Prize.Type.Count;
            int slotOffset = info.config.proto.PrivilegeType != 0 ? 1 : 0;
            for (int n = 0; n < len; n++)
            {
                int slot = n + slotOffset;
                if (currencyItems.Count < slot + 1)
                {
                    GameObject go = GameObject.Instantiate(currencyItemObj, component.packGroup.transform);
                    currencyItems.Add(new ShopPackCurrencyItem(view, go.transform));
                }
                currencyItems[slot].SetActive(true);
                currencyItems[slot].SetAsLastSibling();
                currencyItems[slot].SetData(info.config.proto.Prize.Type[n], info.config.proto.Prize.Value[n], 0);
                LoadAddIma(addIdx++);
            }

            // The plus image after the last tile is hidden, e.g. three tiles show plus images 0
            // and 1 and hide 2.
            if (addIdx > 0)
            {
                GameObjectUtil.SetActive(addImas[addIdx - 1], false);
            }
            
            component.name.text = Lang.Ins.DBGet(info.config.proto.PackName);

            if (String.IsNullOrEmpty(info.config.proto.Discount))
            {
                GameObjectUtil.SetActive(component.discounts, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.discounts, true);
                component.discountsTxt.text = info.config.proto.Discount;
            }

            // A limitType of 0 means no purchase limit, so the limit, sell-out and countdown parts
            // are skipped.
            if (info.config.limitType == 0)
            {
                GameObjectUtil.SetActive(component.limit, false);
                GameObjectUtil.SetActive(component.sellOut, false);
                GameObjectUtil.SetActive(component.costBtnGroup, true);
            }
            else
            {
                buyCount = 0;
                if (info.historyProto != null)
                {
                    buyCount = info.historyProto.Count;
                }

                GameObjectUtil.SetActive(component.limit, true);
                // The countdown ticks only for pop-type packs whose limit has not ended; otherwise
                // any running tick is cleared.
                if (info.config.shopPopType > 0 && !info.IsLimitEnd)
                {
                    GameObjectUtil.SetActive(component.time, true);
                    OnTimeCd();
                    Timer.Loop(1, OnTimeCd);
                }
                else
                {
                    Timer.Clear(OnTimeCd);
                    GameObjectUtil.SetActive(component.time, false);
                }

                // Type 1 shows the daily text and type 2 the weekly text, and any other nonzero
                // value shows the per-account text; the remaining count comes first, e.g. a limit
                // of 3 with 1 bought shows 2/3.
                if (info.config.limitType == 1)
                    component.limitTxt.text = string.Format(Lang.Ins.Get("每日限购（{0}/{1}）"), info.config.limitCount - buyCount,
                        info.config.limitCount);
                else if (info.config.limitType == 2)
                    component.limitTxt.text = string.Format(Lang.Ins.Get("每周限购（{0}/{1}）"), info.config.limitCount - buyCount,
                        info.config.limitCount);
                else
                    component.limitTxt.text = string.Format(Lang.Ins.Get("每个账户限购（{0}/{1}）"), info.config.limitCount - buyCount,
                        info.config.limitCount);
                // Once purchases reach the limit, the cost buttons are swapped for the sold-out
                // label.
                if (buyCount >= info.config.limitCount)
                {
                    GameObjectUtil.SetActive(component.sellOut, true);
                    GameObjectUtil.SetActive(component.costBtnGroup, false);
                    component.sellOutTxt.text = Lang.Ins.Get("已售罄");
                }
                else
                {
                    GameObjectUtil.SetActive(component.sellOut, false);
                    GameObjectUtil.SetActive(component.costBtnGroup, true);
                }
            }

            // Spacing shrinks by 18 for each tile past two, e.g. 2 tiles give 30 and 4 tiles give
            // -6, so rows with more tiles pack tighter.
            component.packGroup.GetComponent<HorizontalLayoutGroup>().spacing = 30 - 18 * (addIdx - 2);
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.packGroup.GetComponent<RectTransform>());

            view.LoadTex2d(UIAssetDefine.AtLoadShop + info.config.proto.Background, component.mTransform.GetComponent<Image>());
            LoadCostBtn();

            // Finds the first cost entry whose currency type is 0, the type this code prices with
            // the yuan sign, and shows the VIP exp it grants as the amount times rmb2VipExp, e.g.
            // 6 × 10 = +60.
            int expIdx = -1;
            for (int n = 0; n < info.config.costTypes.Count; n++)
            {
                if (info.config.costTypes[n][0] == 0)
                {
                    expIdx = n;
                    break;
                }
            }
            if (expIdx > -1)
            {
                GameObjectUtil.SetActive(component.exp, true);
                component.expValue.text = string.Format("+{0}", info.config.costTypes[expIdx][1] * GlobalModule.rmb2VipExp);
                view.LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB((int)ItemTypeDetail.VipExp).icon, component.expIcon);
                // This early return skips the backIcon handling below, so backIcon is only set for
                // packs with no type-0 cost.
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.exp, false);
            }

            if (!String.IsNullOrEmpty(info.config.backIcon))
            {
                GameObjectUtil.SetActive(component.backIcon, true);
                view.LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + info.config.backIcon, component.backIcon);
            }
            else
            {
                GameObjectUtil.SetActive(component.backIcon, false);
            }
        }

        private void LoadAddIma(int addIdx)
        {
            if (addImas.Count < addIdx + 1)
            {
                GameObject go = GameObject.Instantiate(addItemObj, component.packGroup.transform);
                addImas.Add(go.gameObject);
            }
            GameObjectUtil.SetActive(addImas[addIdx], true);
            addImas[addIdx].transform.SetAsLastSibling();
        }

        /// <summary>
        /// Shows either one free-claim button or one button per cost entry; the paid buttons were
        /// already hidden by LoadPackData.
        /// </summary>
        private void LoadCostBtn()
        {
            int freeLimit = info.config.proto.FreeCount;
            if (info.historyProto != null)
            {
                // Free claims left is FreeCount minus purchases in the history, never below 0,
                // e.g. FreeCount 3 with 1 purchase leaves 2.
                freeLimit = Mathf.Max(0, info.config.proto.FreeCount - info.historyProto.Count);
            }
            //说明还没购买
            if (freeLimit > 0)
            {
                // The free button takes the slot just after all paid slots, and its click buys one
                // unit with the first cost entry's currency type.
                var costButton = GetCostBtnItem(info.config.costTypes.Count);
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Green), costButton.bg);
                GameObjectUtil.SetActive(costButton.exp, false);
                GameObjectUtil.SetActive(costButton.cost, false);
                GameObjectUtil.SetActive(costButton.freeTxt, true);
                costButton.freeTxt.text = $"{Lang.Ins.Get("免费")} {freeLimit}/{info.config.proto.FreeCount}";
                costButton.btn.OnClickEvent = () =>
                {
                    ShopRequester.Ins.ShopBuy(info.config.proto.Id, 1, info.config.costTypes[0][0]);
                };
                // Returning here leaves every paid button hidden while free claims remain.
                return;
            }
            
            // Each cost entry is read as a pair: [0] is the currency type and [1] is the price.
            for (int i = 0; i < info.config.costTypes.Count; i++)
            {
                var costButton = GetCostBtnItem(i);
                costButton.SetActive(true);
                // Each button is moved to the front as it is set up, so the order is reversed,
                // e.g. entries A then B display as B then A.
                costButton.transform.SetAsFirstSibling();

                CostType type = (CostType)info.config.costTypes[i][0];
                int currency = CurrencyUtil.GetCurrencyCount(type);
                // The loop variable is copied because C# shares one for-loop variable across
                // iterations, so a closure over i would see its final value.
                int index = i;
                costButton.btn.OnClickEvent = () =>
                {
                    OnBtnBuy(type, info.config.costTypes[index][1]);
                };

                GameObjectUtil.SetActive(costButton.cost, true);
                GameObjectUtil.SetActive(costButton.freeTxt, false);

                if (type == 0)
                {
                    costButton.costNum.text = Lang.Ins.Get("￥") + info.config.costTypes[i][1];
                    GameObjectUtil.SetActive(costButton.costIcon, false);
                    GameObjectUtil.SetActive(costButton.exp, true);
                    costButton.transform.Find("Exp/ExpValue").GetComponent<Text>().text = string.Format("+{0}", info.config.costTypes[i][1] * GlobalModule.rmb2VipExp);
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Orange), costButton.bg);
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB((int)ItemTypeDetail.VipExp).icon, costButton.transform.Find("Exp/ExpIcon").GetComponent<Image>());
                }
                else
                {
                    GameObjectUtil.SetActive(costButton.exp, false);
                    costButton.costNum.text = BigInt.ToNumberStr(info.config.costTypes[i][1]);
                    GameObjectUtil.SetActive(costButton.costIcon, true);
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(CommonButtonState.Blue), costButton.bg);
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB(currency).icon, costButton.costIcon);
                    // Calls SetGray(false) when the bag holds less than the price, and SetDefault
                    // otherwise.
                    if (BagData.Ins.GetValues(currency) < info.config.costTypes[i][1])
                    {
                        costButton.btn.SetGray(false);
                    }
                    else
                    {
                        costButton.btn.SetDefault();
                    }
                }
            }
        }


        /// <summary>
        /// Reuses the button at index or clones the prefab button into the group, then shows it,
        /// moves it to the front and resets its state.
        /// </summary>
        private CostBtnItem GetCostBtnItem(int index)
        {
            if (costBtns.Count < index + 1)
            {
                S3Button costButton = GameObject.Instantiate(component.costBtn, component.costBtnGroup.transform);
                costBtns.Add(new CostBtnItem(costButton.transform));
            }
            var btn = this.costBtns[index];
            this.costBtns[index].SetActive(true);
            this.costBtns[index].SetAsFirstSibling();
            this.costBtns[index].btn.SetDefault();
            return btn;
        }

        /// <summary>
        /// Checks run in order: ended sale, privilege pack popup, purchase limit, real-money
        /// purchase, and currency balance; only a pack that passes all of them sends ShopBuy for
        /// one unit.
        /// </summary>
        private void OnBtnBuy(CostType type, int count)
        {
            // An endTime of 0 or less never blocks the purchase here.
            if (info.endTime > 0 && info.endTime <= ServerTime.Ins.Time)
            {
                TipsUtils.OpenLangTips("商品已停止出售，无法购买");
                return;
            }

            if (info.config.proto.PrivilegeType != 0)
            {
                OpenPrivilegePop((PrivilegeType)info.config.proto.PrivilegeType);
                return;
            }

            if (info.config.limitType != 0 && buyCount >= info.config.limitCount)
            {
                TipsUtils.OpenLangTips("购买数量已达上限");
                return;
            }

            if (type == 0)
            {
                // The voucher window gets the first cost entry's price, not count, and calls
                // OnBuyContinue to carry on.
                TipsUtils.OpenVoucherPopWindow(5, info.config.proto.Id, info.config.costTypes[0][1], 0, OnBuyContinue);
                return;
            }

            int currency = CurrencyUtil.GetCurrencyCount(type);
            if (BagData.Ins.GetValues(currency) < count)
            {
                TipsUtils.OpenCommonItemLackTips(currency, Lang.Ins.Get("{0}不足，无法购买"));
                return;
            }
            ShopRequester.Ins.ShopBuy(info.config.proto.Id, 1, (int)type);
        }

        /// <summary>
        /// When SDKHandler.Pay returns false, the purchase goes through DebugRequester instead; the
        /// goods log is written in both cases.
        /// </summary>
        private void OnBuyContinue()
        {
            if (!SDKHandler.Pay(info.config.costTypes[0][1], BuyType.SHOP_BUY, info.config.proto.Id, "", info.config.proto.PackName))
            {
                DebugRequester.Ins.ShopRMBBuy(info.config.proto.Id, 0);
            }
            BackstageModule.Ins.Goodslog(5, info.config.proto.Id, info.config.proto.PackName, info.config.costTypes[0][1], 2);
        }
        
        /// <summary>
        /// Every entry receives this event for every purchase; data is unboxed as an int id, and
        /// only the entry whose pack id matches refreshes.
        /// </summary>
        private void OnShopBuyOk(object data)
        {
            if ((int) data == info.config.proto.Id)
            {
                if (info.config.shopPopType != 0 && info.IsLimitEnd)
                {
                    Timer.Clear(OnTimeCd);
                }
                LoadPackData();
            }
        }
        

        /// <summary>
        /// Clicking the pack body does nothing once the limit is reached, and it opens a popup only
        /// for privilege packs.
        /// </summary>
        private void OnClickPackGroup()
        {
            if (info.config.limitType != 0 && buyCount >= info.config.limitCount)
            {
                return;
            }
            if (info.config.proto.PrivilegeType != 0)
            {
                OpenPrivilegePop((PrivilegeType)info.config.proto.PrivilegeType);
            }
        }

        private void OpenPrivilegePop(PrivilegeType privilegeType)
        {
            // Each of the four privilege types opens its own popup with info as its data; any
            // other value opens nothing.
            switch (privilegeType)
            {
                case PrivilegeType.SweepPrivilege:
                    WindowManager.Ins.Open<ShopSweepPopWindow>(UIRootType.PopUI, info);
                    break;
                case PrivilegeType.MainDungeonPrivilege:
                    WindowManager.Ins.Open<ShopDoublePopWindow>(UIRootType.PopUI, info);
                    break;
                case PrivilegeType.AdvPrivilege:
                    WindowManager.Ins.Open<ShopAdvertPopWindow>(UIRootType.PopUI, info);
                    break;
                case PrivilegeType.NvShenPrivilege:
                    WindowManager.Ins.Open<ShopNvShenPopWindow>(UIRootType.PopUI, info);
                    break;
            }
        }

        /// <summary>
        /// Once the end time passes, the tick stops itself and raises Shop_LimitItem_TimeOut with
        /// info.
        /// </summary>
        private void OnTimeCd()
        {
            if (info.endTime <= ServerTime.Ins.Time)
            {
                Timer.Clear(OnTimeCd);
                EventModule.Ins.TriggerEvent(EventId.Shop_LimitItem_TimeOut, null, info);
                return;
            }

            DateTime endTime = TimeUtil.GetDateMs(info.endTime);
            DateTime time = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            TimeSpan ts = endTime - time;
            // Days appear only when at least a full day remains, e.g. 90061 seconds shows 1 day
            // then 01:01:01.
            if (ts.Days > 0)
            {
                component.timeTxt.text = Lang.Ins.Get("限时：") + string.Format("{0}天 {1:00}:{2:00}:{3:00}", Math.Abs(ts.Days), Math.Abs(ts.Hours), Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
            }
            else
            {
                component.timeTxt.text = Lang.Ins.Get("限时：") + string.Format("{0:00}:{1:00}:{2:00}", Math.Abs(ts.Hours), Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
            }
        }
    }
}
