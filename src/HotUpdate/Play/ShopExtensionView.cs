/*
 * Shows one currency-style shop tab as a pooled list of ShopCurrencyItem entries under group1,
 * with a title for the voucher, diamond and material tabs. SwitchView stores the tab's ShopType
 * and loads it. While the view is registered, shop config updates and limited-item timeouts reload
 * it, and so do limited-time activations for the same tab. Each reload hides every pooled wrapper,
 * then shows and fills one wrapper per commodity, cloning the loaded prefab when the pool is too
 * short.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopExtensionView: UIView
    {
        private ShopExtensionComponent component;
        /// <summary>
        /// Taken from scrollView in OnInited.
        /// </summary>
        public ScrollRect scrollRect;
        
        /// <summary>
        /// 商店页签
        /// </summary>
        private ShopType shopType;
        
        /// <summary>
        /// 货币商店
        /// </summary>
        private List<CommodityInfo> currencyShop;

        /// <summary>
        /// 货币商店预制件
        /// </summary>
        private GameObject currencyItemObj;
        public ShopExtensionView()
        {
            LoadViewPrefab("Shop/ShopExtension.prefab");
            // The item prefab is assigned in a callback, and LoadCurrencyGoods clones
            // currencyItemObj, so the asset must be assigned before the first load creates items.
            LoadItemPrefab<GameObject>("UI/Shop/Item/ShopCurrencyItem.prefab", asset =>
            {
                currencyItemObj = asset;
            });
            
        }
        /// <summary>
        /// The wrapper pool never shrinks; wrappers beyond the current list are only hidden.
        /// </summary>
        private List<ShopCurrencyItem> groupList1 = new List<ShopCurrencyItem>();
        protected override void OnInited()
        {
            base.OnInited();
            component = new ShopExtensionComponent(Transform);
            scrollRect = component.scrollView.GetComponent<ScrollRect>();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets make the view's rect match its anchors exactly.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // data must be a boxed ShopType, because unboxing throws on null or on any other type.
            shopType = (ShopType)data;
            LoadCurrencyGoods();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_Config_Update, LoadCurrencyGoods);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_LimitItem_TimeOut, LoadCurrencyGoods);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_Config_Update, LoadCurrencyGoods);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_LimitItem_TimeOut, LoadCurrencyGoods);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Shop_LimitTime_Active, OnLimitTimeActive);
        }

        protected override void OnHide()
        {
            // Every pooled wrapper, hidden ones included, unregisters its own handlers when the
            // view hides.
            foreach (var item in this.groupList1)
            {
                item.OnUnRegister();
            }
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        /// <summary>
        /// 加载货币商品
        /// </summary>
        private void LoadCurrencyGoods()
        {
            // Other shop types leave the title text as it was.
            switch (shopType)
            {
                case ShopType.Voucher:
                    component.titleITxt1.text = Lang.Ins.Get("代金券");
                    break;
                case ShopType.GoldBound:
                    component.titleITxt1.text = Lang.Ins.Get("钻石商店");
                    break;
                case ShopType.Material:
                    component.titleITxt1.text = Lang.Ins.Get("材料商店");
                    break;
            }

            //先隐藏所有
            foreach (var item in this.groupList1)
            {
                item.SetActive(false);
            }
            currencyShop = ManagedSingleton<ShopData>.Ins.GetShopList(shopType);

            // A null list leaves every wrapper hidden and skips the layout rebuild.
            if (currencyShop == null) return;
            for (int i = 0; i < currencyShop.Count; i++)
            {
                // One wrapper is added for each missing slot, with this view passed to it.
                if (this.groupList1.Count < i + 1)
                {
                    GameObject trading = Object.Instantiate<GameObject>(this.currencyItemObj, component.group1.transform);
                    this.groupList1.Add(new ShopCurrencyItem(trading.transform, this));
                }
                this.groupList1[i].SetActive(true);
                this.groupList1[i].SetData(this.currencyShop[i]);
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.transform as RectTransform);
        }

        private void OnLimitTimeActive(object data)
        {
            CommodityInfo commodity = data as CommodityInfo;
            // data is read as a CommodityInfo, and only a commodity from this tab's shop type
            // triggers a reload.
            if (commodity.config.proto.ShopType == (int)shopType)
                LoadCurrencyGoods();
        }
    } 
}
