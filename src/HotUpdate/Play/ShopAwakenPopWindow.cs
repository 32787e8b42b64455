/*
 * Shows limited-time packs with pop type 2, either one commodity passed to SwitchView or every
 * live, not-sold-out commodity of that type found in the shop data. With several candidates, a
 * ShopLimitItem list is built at once, and its selection and removal callbacks go through
 * OnSelectChange and RemoveItem. LoadPackData shows two prize items, the goods name, an optional
 * discount badge, price, VIP exp and the purchases left. Buying opens a voucher confirmation, then
 * pays through the SDK or by direct request. The buy-ok event refreshes the purchase count and
 * closes the window once the list is empty and the limit has ended.
 */
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class ShopAwakenPopWindow : DoWindow
    {
        private ShopAwakenPopComponent component;
        private CommodityInfo commodity;
        /// <summary>
        /// Set only when its load callback runs; LoadLimitItems instantiates from it.
        /// </summary>
        private GameObject limitItemObj;
        /// <summary>
        /// Filtered candidates, rebuilt by RefreshlimitTimeList and shortened by RemoveItem.
        /// </summary>
        private List<CommodityInfo> commodityInfos = new List<CommodityInfo>();
        private List<ShopLimitItem> shopLimitItems = new List<ShopLimitItem>();
        /// <summary>
        /// Width of limitItemGroup, measured once in OnInited and compared with the content width
        /// in LoadLimitItems.
        /// </summary>
        private float width;


        public ShopAwakenPopWindow()
        {
            LoadViewPrefab("Shop/ShopAwakenPop.prefab");
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopLimitItem.prefab", asset =>
            {
                limitItemObj = asset;
            });
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopAwakenPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.shopBuyBtn.OnClickEvent = OnCommodityBuy;
            width = component.limitItemGroup.GetComponent<RectTransform>().rect.width;
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Paired with the RemoveEvent in OnUnRegister.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
        }
        protected override void OnHide()
        {
            base.OnHide();
            // Each pooled limit item is cleared on hide, including the hidden ones.
            foreach (var limitItem in shopLimitItems)
            {
                limitItem.Clear();
            }
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("传说礼包");
        }
        /// <summary>
        /// With data, that commodity is shown and the list is hidden, and commodityInfos is not
        /// touched here. Without data, the list is shown only for two or more candidates.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                commodity = data as CommodityInfo;
                GameObjectUtil.SetActive(component.botContianer, false);
                LoadPackData();
            }
            else
            {
                RefreshlimitTimeList();
                if (commodityInfos.Count > 1)
                {
                    LoadLimitItems();
                    GameObjectUtil.SetActive(component.botContianer, true);
                }
                else
                {
                    GameObjectUtil.SetActive(component.botContianer, false);
                }
                // The first candidate is shown in every case without data and stays in
                // commodityInfos, so the buy-ok close check passes only after RemoveItem has
                // emptied the list.
                commodity = commodityInfos[0];
                LoadPackData();
            }
        }
        private void RefreshlimitTimeList()
        {
            commodityInfos.Clear();
            var shopList = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.LimitTime);
            if (shopList != null)
            {
                foreach (var commodity in shopList)
                {
                    // Same filter as the actor pop-up, but with pop type 2: not ended, and either
                    // no purchase history or fewer purchases than limitCount.
                    if (commodity.endTime > Singleton<ServerTime>.Ins.Time && commodity.config.shopPopType == 2)
                    {
                        if (commodity.historyProto == null || commodity.config.limitCount > commodity.historyProto.Count)
                        {
                            commodityInfos.Add(commodity);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// prizeItemDatas[1] is shown as the currency with showIcon[0], and prizeItemDatas[0] as
        /// the item with its own icon. The config therefore needs at least two prize entries, a
        /// showIcon entry and a shopGroup entry.
        /// </summary>
        private void LoadPackData()
        {
            var tempItem = commodity.config.prizeItemDatas[1];
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadShop + commodity.config.showIcon[0], component.currencyIcon);
            component.currencyCount.text = tempItem.GetNumStr();

            tempItem = commodity.config.prizeItemDatas[0];
            LoadTex2dAndSetNative(UIAssetDefine.AtLoadItem + tempItem.ItemBaseDB.icon, component.itemIcon);
            component.itemCount.text = tempItem.GetNumStr();

            component.goodsName.text = Singleton<Lang>.Ins.DBGet(commodity.config.shopGroup[0].name);

            // The discount badge is shown only when the Discount text is not empty.
            if (!string.IsNullOrEmpty(commodity.config.proto.Discount))
            {
                GameObjectUtil.SetActive(component.discount, true);
                component.discountTxt.text = commodity.config.proto.Discount;
            }
            else
            {
                GameObjectUtil.SetActive(component.discount, false);
            }

            // Either check failing returns here, so the exp, price, pack name and limit text keep
            // the previous commodity's values and no show is logged.
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
            if (commodity.config.costTypes.Count > 1 || commodity.config.costTypes[0][0] != 0)
            {
                LogUtil.LogError("特权礼包只能配人民币购买");
                return;
            }

            // VIP exp is the price times rmb2VipExp. Example: 68 times 10 shows "+680".
            component.expValue.text = string.Format("+{0}", commodity.config.costTypes[0][1] * GlobalModule.rmb2VipExp);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(18).icon,
                         component.expIcon);
            component.rMBTxt.text = Singleton<Lang>.Ins.Get("￥") + commodity.config.costTypes[0][1].ToString();

            component.packName.text = Singleton<Lang>.Ins.DBGet(commodity.config.proto.PackName);

            RefreshLimitTxt();
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 1);
        }
        /// <summary>
        /// Purchases left are limitCount minus the history count, or minus 0 with no history.
        /// Example: limitCount 5 with 2 bought gives (3/5). limitType 1 and 2 each pick their own
        /// template, and any other value uses a third.
        /// </summary>
        private void RefreshLimitTxt()
        {
            int buyCount = 0;
            if (commodity.historyProto != null)
            {
                buyCount = commodity.historyProto.Count;
            }
            if (commodity.config.limitType == 1)
            {
                component.limitTxt.text = string.Format(Singleton<Lang>.Ins.Get("每日限购（{0}/{1}）"),
                             commodity.config.limitCount - buyCount, commodity.config.limitCount);
            }
            else if (commodity.config.limitType == 2)
            {
                component.limitTxt.text = string.Format(Singleton<Lang>.Ins.Get("每周限购（{0}/{1}）"),
                             commodity.config.limitCount - buyCount, commodity.config.limitCount);
            }
            else
            {
                component.limitTxt.text = string.Format(Singleton<Lang>.Ins.Get("每个账户限购（{0}/{1}）"),
                             commodity.config.limitCount - buyCount, commodity.config.limitCount);
            }
        }
        /// <summary>
        /// Same rule as the display check: exactly one cost entry, of type 0.
        /// </summary>
        private void OnCommodityBuy()
        {
            if (commodity.config.costTypes == null)
            {
                LogUtil.LogError("没有配购买类型");
                return;
            }
            if (commodity.config.costTypes.Count > 1 || commodity.config.costTypes[0][0] != 0)
            {
                LogUtil.LogError("特权礼包只能配人民币购买");
                return;
            }

            TipsUtils.OpenVoucherPopWindow(5, commodity.config.proto.Id, commodity.config.costTypes[0][1], 0, OnBuyContinue);
        }
        private void OnBuyContinue()
        {
            // When SDKHandler.Pay returns false, the purchase goes straight to ShopRMBBuy; the log
            // call runs in both cases.
            if (!SDKHandler.Pay(commodity.config.costTypes[0][1], 5, commodity.config.proto.Id, "", commodity.config.proto.PackName)) BaseRequester<DebugRequester>.Ins.ShopRMBBuy(commodity.config.proto.Id);
            Singleton<BackstageModule>.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName, commodity.config.costTypes[0][1], 2);
        }
        /// <summary>
        /// Hides the pool, sorts by endTime with the soonest first, fills one item per candidate
        /// and selects the first. It runs in the same frame, unlike the actor pop-up's coroutine.
        /// </summary>
        private void LoadLimitItems()
        {
            foreach (var tp in shopLimitItems) tp.SetActive(false);
            //排序
            commodityInfos.Sort((x, y) =>
            {
                return (int)(x.endTime - y.endTime);
            });
            for (int i = 0; i < commodityInfos.Count; i++)
            {
                if (shopLimitItems.Count < i + 1)
                {
                    GameObject obj = GameObject.Instantiate(limitItemObj, component.content.transform);
                    ShopLimitItem shopLimitItem = new ShopLimitItem(this, obj.transform, component.limitItemGroup,
                                                                    OnSelectChange, RemoveItem);
                    shopLimitItems.Add(shopLimitItem);
                }
                shopLimitItems[i].SetActive(true);
                shopLimitItems[i].SetData(commodityInfos[i]);
            }
            shopLimitItems[0].SetSelected();

            var rect = component.content.transform as RectTransform;
            // Compares the width from the last layout pass and rebuilds only when it is already
            // wider. Example: content 1000 and width 800 put x at 100.
            if (rect.rect.width > width)
            {
                UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rect);
                rect.anchoredPosition = new Vector2((rect.rect.width - width) / 2, 0);
            }
        }
        private void OnCommodityBuyOk(object data)
        {
            // Updates the purchases-left text before deciding whether to close.
            RefreshLimitTxt();
            if (commodityInfos.Count == 0 && commodity.IsLimitEnd) Close();
        }
        private void OnSelectChange(CommodityInfo info)
        {
            commodity = info;
            LoadPackData();
        }
        /// <summary>
        /// Handed to each ShopLimitItem. When the last entry is removed, the list is left as it
        /// was.
        /// </summary>
        public void RemoveItem(CommodityInfo info)
        {
            commodityInfos.Remove(info);
            if (commodityInfos.Count == 0)
            {
                return;
            }
            LoadLimitItems();
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers contentPanel as this window's pop area.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
