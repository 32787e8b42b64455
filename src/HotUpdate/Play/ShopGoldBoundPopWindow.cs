/*
 * Shows a diamond pack offer from the time-limited shop. The offer is either one commodity passed
 * in by the caller, or every time-limited commodity that has not reached its limit end and whose
 * pop type is GoldBoundPop. With more than one offer, a coroutine builds a selectable bottom strip
 * of ShopLimitItem entries sorted by end time, and picking an entry swaps commodity and reloads
 * the panel. LoadPackData fills the diamond count, yuan price and VIP exp, and starts a repeating
 * countdown that stops at expiry. Buying goes through a voucher prompt before the pay call, and
 * the Shop_Commodity_Buy_Ok event can close the window.
 */
using System.Collections;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 钻石礼包
    /// </summary>
    public class ShopGoldBoundPopWindow : DoWindow
    {
        /// <summary>
        /// Created in OnInited from the loaded Transform; every other member reads the view through
        /// it.
        /// </summary>
        ShopGoldBoundPopComponent component;
        /// <summary>
        /// The offer the panel shows, and the one the buy, countdown and buy-ok handlers act on.
        /// </summary>
        CommodityInfo commodity;
                
        /// <summary>
        /// Offers for the bottom strip. It is empty in single-offer mode, and the close checks in
        /// OnTimeCd and OnCommodityBuyOk depend on that.
        /// </summary>
        List<CommodityInfo> commodityInfos = new List<CommodityInfo>();
        /// <summary>
        /// Pooled strip entries, reused by index; entries are only ever added here, never
        /// destroyed.
        /// </summary>
        List<ShopLimitItem> shopLimitItems = new List<ShopLimitItem>();
        GameObject limitItemObj;
        /// <summary>
        /// Visible width of limitItemGroup, read once in OnInited; LoadLimitItems compares the
        /// strip content width against it.
        /// </summary>
        float width;

        public ShopGoldBoundPopWindow()
        {
            LoadViewPrefab("Shop/ShopGoldBoundPop.prefab");
            // The prefab arrives through a callback, so limitItemObj stays null until the load
            // finishes; LoadLimitItems instantiates from it.
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopLimitItem.prefab", (asset) =>
            {
                limitItemObj = asset;
            });
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // A passed commodity is shown alone: the strip is hidden and commodityInfos is left as
            // it was.
            if (data != null)
            {
                commodity = data as CommodityInfo;
                GameObjectUtil.SetActive(component.botContianer, false);
                LoadPackData();
                return;
            }
            // Otherwise the offer list is rebuilt from shop data before choosing between strip
            // mode and single-offer mode.
            RefreshlimitTimeList();
            if (commodityInfos.Count > 1)
            {
                // Runs on Bootstraps as a coroutine because LoadLimitItems waits one frame for
                // layout.
                Bootstraps.Ins.StartCoroutine(LoadLimitItems());
                GameObjectUtil.SetActive(component.botContianer, true);
            }
            else if (commodityInfos.Count == 1)
            {
                commodity = commodityInfos[0];
                // Moving the only offer out of the list marks single-offer mode, so expiry or a
                // finished purchase can close the window.
                commodityInfos.RemoveAt(0);
                LoadPackData();
                GameObjectUtil.SetActive(component.botContianer, false);
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopGoldBoundPopComponent(Transform);

            component.shopBuyBtn.OnClickEvent = OnCommodityBuy;
            component.closeBtn.OnClickEvent = Close;
            width = component.limitItemGroup.GetComponent<RectTransform>().rect.width;
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Stops the countdown loop started by LoadPackData so it does not keep ticking while
            // hidden.
            Timer.Clear(OnTimeCd);
            foreach (var item in shopLimitItems)
                item.Clear();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tipsTxt.text = Lang.Ins.Get("不要犹豫！这是绝无仅有的机会");
            component.goldBoundTxt.text = Lang.Ins.Get("钻石！");
            component.goldBoundTxt1.text = Lang.Ins.Get("钻石！");
            component.discountDes.text = Lang.Ins.Get("价值");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }

        void RefreshlimitTimeList()
        {
            // A null shop list leaves commodityInfos empty.
            commodityInfos.Clear();
            var shopInfos = ShopData.Ins.GetShopList(ShopType.LimitTime);
            if (shopInfos != null)
            {
                foreach (var item in shopInfos)
                {
                    if (!item.IsLimitEnd && item.config.shopPopType == (int)ShopPopType.GoldBoundPop)
                    {
                        commodityInfos.Add(item);
                    }
                }
            }
        }

        void LoadPackData()
        {
            if (commodity == null)
            {
                LogUtil.LogError("无钻石礼包");
                return;
            }

            // The first prize must be diamonds; its count fills both count labels.
            if (commodity.config.prizeItemDatas.Count == 0 || commodity.config.prizeItemDatas[0].Id != (int)RewardType.Diamond)
            {
                LogUtil.LogError($"钻石礼包没有配置钻石, id={commodity.config.proto.Id}");
                return;
            }
            var item = commodity.config.prizeItemDatas[0];
            component.goldBoundCount.text = item.GetNumStr();
            component.goldBoundCount1.text = item.GetNumStr();

            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }

            // costTypes[0] is read as a pair: index 0 is the currency type, which must be RMB
            // here, and index 1 is the price.
            if (commodity.config.costTypes[0][0] != (int)RewardType.RMB)
            {
                LogUtil.LogError($"限时礼包只能配人民币, id={commodity.config.proto.Id}");
                return;
            }
            component.rMBTxt.text = Lang.Ins.Get("￥") + commodity.config.costTypes[0][1].ToString();

            component.discountTxt.text = commodity.config.proto.Discount;
            // VIP exp is the price times rmb2VipExp; for example, a price of 6 with a factor of 10
            // shows "+60".
            component.expValue.text = $"+{commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp}";
            LoadTex2d(UIAssetDefine.AtLoadItem + BagData.Ins.GetItemBaseDB((int)RewardType.VipExp).icon, component.expIcon, null);

            // An end time of 0 means no countdown. Calling OnTimeCd first fills the label at once
            // instead of after the first loop interval.
            if (commodity.endTime > 0 && ServerTime.Ins.Time < commodity.endTime)
            {
                OnTimeCd();
                Timer.Loop(1, OnTimeCd);
            }
            // Logs the pack on display; OnBuyContinue logs the same pack with 2 as the last
            // argument.
            BackstageModule.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }

        IEnumerator LoadLimitItems()
        {
            // Every pooled entry is hidden first, so entries beyond the new count stay hidden.
            foreach (var itm in shopLimitItems)
            {
                itm.SetActive(false);
            }

            // The soonest-ending offer comes first, and that entry is the one selected below.
            commodityInfos.Sort((x, y) =>
            {
                return x.endTime.CompareTo(y.endTime);
            });

            for (int i = 0; i < commodityInfos.Count; i++)
            {
                if (shopLimitItems.Count < i + 1)
                {
                    var go = GameObject.Instantiate(limitItemObj, component.content.transform);
                    var item = new ShopLimitItem(this, go.transform, component.limitItemGroup, OnSelectChange, RemoveItem);
                    shopLimitItems.Add(item);
                }
                shopLimitItems[i].SetActive(true);
                shopLimitItems[i].SetData(commodityInfos[i]);
            }
            shopLimitItems[0].SetSelected();

            var rect = component.content.transform as RectTransform;
            // Waits one frame so the layout has sized the content after entries changed. A content
            // wider than the group is then shifted by half the overflow; for example, 800 wide in
            // a 600 group gives x = 100.
            yield return null;
            if (rect.rect.width > width)
            {
                rect.anchoredPosition = new Vector2((rect.rect.width - width) / 2, 0);
            }
        }

        void OnSelectChange(CommodityInfo info)
        {
            commodity = info;
            LoadPackData();
        }

        public void RemoveItem(CommodityInfo info)
        {
            // Called back by a strip entry. Once nothing is left, the strip is not rebuilt and the
            // panel keeps its current offer.
            commodityInfos.Remove(info);
            if (commodityInfos.Count == 0)
            {
                return;
            }
            Bootstraps.Ins.StartCoroutine(LoadLimitItems());
        }

        void OnCommodityBuy()
        {
            // An end time of 0 counts as no end. A passed end time blocks buying and shows a tip
            // instead.
            if (commodity.endTime > 0 && commodity.endTime <= ServerTime.Ins.Time)
            {
                TipsUtils.OpenLangTips("商品已停止出售，无法购买");
                return;
            }
            // The voucher window gets the shop type, pack id and price, and calls OnBuyContinue to
            // proceed.
            TipsUtils.OpenVoucherPopWindow((int)ShopType.LimitTime, commodity.config.proto.Id,
                commodity.config.costTypes[0][1], 0, OnBuyContinue);
        }

        void OnBuyContinue()
        {
            // When SDKHandler.Pay returns false, the purchase is sent through
            // DebugRequester.ShopRMBBuy instead.
            if (!SDKHandler.Pay(commodity.config.costTypes[0][1], (int)ShopType.LimitTime, commodity.config.proto.Id, "", commodity.config.proto.PackName))
            {
                BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id, 0);
            }
            BackstageModule.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 2);
        }

        void OnCommodityBuyOk(object data)
        {
            // Closes only in single-offer mode once the shown offer's limit has ended; otherwise
            // the window stays open.
            if (commodityInfos.Count == 0 && commodity.IsLimitEnd)
            {
                Close();
            }
        }

        void OnTimeCd()
        {
            // At or past the end time the label shows zeros and the loop stops; the window closes
            // only in single-offer mode.
            if (commodity.endTime <= ServerTime.Ins.Time)
            {
                component.timeTxt.text = string.Format($"00:00:00");
                Timer.Clear(OnTimeCd);
                if (commodityInfos.Count == 0)
                    Close();
                return;
            }
            var endDate = TimeUtil.GetDateMs(commodity.endTime);
            var nowDate = TimeUtil.GetDateMs(ServerTime.Ins.Time);
            // The remaining time is the difference of the two values from TimeUtil.GetDateMs,
            // formatted by GetDayString.
            var vs = endDate - nowDate;
            component.timeTxt.text = TimeUtil.GetDayString(vs);
        }
    }
}
