/*
 * Shows a popup of limited-time shop packs, either for one commodity passed in by the caller or
 * for the active limited-time commodities whose pop type is 8. The constructor queues the view and
 * item prefab loads, and SwitchView builds the shared ShopPackItem panel once, picks a single-pack
 * or multi-pack layout and moves the close button to match. With several commodities,
 * LoadLimitItems fills a bottom strip of ShopLimitItem entries that call back into OnSelectChange
 * and RemoveItem. Both callbacks route through LoadPackData, which refreshes the panel and logs
 * the view. A successful purchase closes the window once no other commodity remains and the shown
 * one has ended.
 */
using System.Collections;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ShopCommonPopWindow : DoWindow
    {
        private ShopCommonPopComponent component;
        /// <summary>
        /// Commodities still offered besides or alongside the shown one; the strip path keeps every
        /// candidate here, while the single path removes its only entry, so an empty list means
        /// nothing else is left to offer.
        /// </summary>
        private List<CommodityInfo> commodityInfos = new List<CommodityInfo>();
        /// <summary>
        /// Pool of strip entries that only grows; entries past the current commodity count are
        /// hidden, not destroyed.
        /// </summary>
        private List<ShopLimitItem> shopLimitItems = new List<ShopLimitItem>();

        /// <summary>
        /// Commodity whose pack contents are on screen; set by SwitchView or a strip selection and
        /// read by LoadPackData and OnCommodityBuyOk.
        /// </summary>
        private CommodityInfo commodity;
        private GameObject limitItemObj;
        private ShopPackItem shopPackItem;
        private GameObject shopPackItemObj;

        private GameObject currencyItemObj;
        private GameObject goodsItemObj;
        private GameObject addItemObj;
        private GameObject layoutItemObj;
        private float width;

        public ShopCommonPopWindow()
        {
            LoadViewPrefab("Shop/ShopCommonPop.prefab");
            // These callbacks fill the template fields that SwitchView and LoadLimitItems
            // instantiate from, so they must have run before the window is switched to.
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopLimitItem.prefab", asset => { limitItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackItem.prefab", asset => { shopPackItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackCurrencyItem.prefab",
                asset => { currencyItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackGoodsItem.prefab", asset => { goodsItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopAndItem.prefab", asset => { addItemObj = asset; });
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopPackLayoutItem.prefab", asset => { layoutItemObj = asset; });
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopCommonPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clears each pooled strip entry and unregisters the pack panel; SwitchView registers
            // it again on the next switch.
            foreach (var limitItem in shopLimitItems)
            {
                limitItem.Clear();
            }

            shopPackItem?.OnUnRegister();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.tipTxt.text = Lang.Ins.Get("限时放送");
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

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The pack panel is instantiated into the container on the first switch only and
            // reused afterwards.
            if (shopPackItem == null)
            {
                shopPackItem = new ShopPackItem(this, currencyItemObj, goodsItemObj, addItemObj, layoutItemObj);

                var obj = GameObject.Instantiate(shopPackItemObj, component.container.transform);
                shopPackItem.Initialize(obj.transform);
            }

            shopPackItem.OnRegister();
            // Explicit data bypasses the limited-time list: the strip is hidden, the close button
            // sits at -240 and only the passed commodity is shown.
            if (data != null)
            {
                commodity = data as CommodityInfo;
                GameObjectUtil.SetActive(component.botContianer, false);
                shopPackItem.SetData(data);
                EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
                (component.closeBtn.transform as RectTransform).anchoredPosition = new Vector2(0, -240f);
                LoadPackData();
                return;
            }

            RefreshlimitTimeList();
            // Two or more candidates get the selectable strip and a lower close button at -472;
            // otherwise the single candidate is moved out of the list into commodity, leaving the
            // list empty.
            if (commodityInfos.Count > 1)
            {
                Bootstraps.Ins.StartCoroutine(LoadLimitItems());
                GameObjectUtil.SetActive(component.botContianer, true);
                (component.closeBtn.transform as RectTransform).anchoredPosition = new Vector2(0, -472f);
            }
            else
            {
                commodity = commodityInfos[0];
                commodityInfos.RemoveAt(0);
                LoadPackData();
                GameObjectUtil.SetActive(component.botContianer, false);
                EventModule.Ins.WatchEvent(EventId.Shop_Commodity_Buy_Ok, OnCommodityBuyOk);
                (component.closeBtn.transform as RectTransform).anchoredPosition = new Vector2(0, -240f);
            }
        }

        private void RefreshlimitTimeList()
        {
            commodityInfos.Clear();
            var list = ManagedSingleton<ShopData>.Ins.GetShopList(ShopType.LimitTime);
            if (list != null)
            {
                foreach (var item in list)
                {
                    // Keeps only commodities whose limit has not ended and whose config pop type
                    // equals 8.
                    if (!item.IsLimitEnd && item.config.shopPopType == 8)
                    {
                        commodityInfos.Add(item);
                    }
                }
            }
        }

        private IEnumerator LoadLimitItems()
        {
            foreach (var item in shopLimitItems)
            {
                item.SetActive(false);
            }

            // Orders by end time, earliest first: end times 100 and 160 give -60, so the 100 entry
            // comes first.
            commodityInfos.Sort((x, y) => (int)(x.endTime - y.endTime));
            for (int i = 0; i < commodityInfos.Count; i++)
            {
                // For three commodities and a pool of two, index 2 instantiates one new entry;
                // with a pool of five, entries 3 and 4 stay hidden.
                if (shopLimitItems.Count < i + 1)
                {
                    var obj = GameObject.Instantiate(limitItemObj, component.content.transform);
                    var item = new ShopLimitItem(this, obj.transform, component.limitItemGroup, OnSelectChange,
                        RemoveItem);
                    shopLimitItems.Add(item);
                }

                shopLimitItems[i].SetActive(true);
                shopLimitItems[i].SetData(commodityInfos[i]);
            }

            // After sorting, index 0 is the earliest-ending commodity, so that one starts
            // selected.
            shopLimitItems[0].SetSelected();
            RectTransform rect = component.content.transform as RectTransform;
            //布局刷新需要1帧
            yield return null;
            // Once layout has run, content wider than width is shifted right by half the excess.
            if (rect.rect.width > width)
            {
                rect.anchoredPosition = new Vector2((rect.rect.width - width) / 2, 0);
            }
        }

        private void LoadPackData()
        {
            shopPackItem.SetData(commodity);
            // Logs the displayed pack with its id, pack name and the second element of its first
            // cost entry, so costTypes must not be empty.
            BackstageModule.Ins.Goodslog(5, commodity.config.proto.Id, commodity.config.proto.PackName,
                commodity.config.costTypes[0][1], 1);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        private void OnSelectChange(CommodityInfo info)
        {
            commodity = info;
            LoadPackData();
        }

        public void RemoveItem(CommodityInfo info)
        {
            // When the last entry goes, the strip is left as it is and closing is left to the
            // purchase handler.
            commodityInfos.Remove(info);
            if (commodityInfos.Count == 0)
            {
                return;
            }

            Bootstraps.Ins.StartCoroutine(LoadLimitItems());
        }

        private void OnCommodityBuyOk(object data)
        {
            // Closing needs both conditions; while other commodities remain, the window stays open
            // after a purchase.
            if (commodityInfos.Count == 0 && commodity.IsLimitEnd)
            {
                Close();
            }
        }
    }
}
